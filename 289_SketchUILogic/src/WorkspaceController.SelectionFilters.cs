/*
 * Extends the workspace controller with selection commands and a few helpers for level switching,
 * modifier keys and evaluating sketch calculations over selected labels. The commands gather roof
 * wire faces, material shapes on exterior surfaces, wall openings or whole roof groups, and hand
 * them to SelectObjs. Most commands read an optional structure filter from data[0], where RS.ALL
 * turns filtering off. Each Is...Available method runs the same gathering code and reports whether
 * it finds anything. Structure filtering of exterior surfaces goes through the exterior level's
 * roof wire frame group with that code. IsCopyMode, set from the Ctrl state by SetModifierMode,
 * decides whether a new selection replaces or extends the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Busi.Data;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Data.Res;
using System.Linq.Expressions;
using static Sketch.UI.Logic.UiCore;
using SCE = Sketch.CoreEnumerations;

namespace Sketch.UI.Logic
{
    public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
    {
        public delegate bool NameCodeCheckCallback(string name, string code);

        /// <summary>
        /// Builds a temporary evaluation context and collects calculation variables from every
        /// selected object of label type, then lets ScopePrim evaluate the item against them. With
        /// no selection the loop adds nothing and vars stays empty.
        /// </summary>
        public string GetEvaluatedSketchCalc(ISketchTransferItemDoc item)
        {
            // dummy calculations.  mode==0
            Selection e = _pSelections.FirstOrDefault();

            // The manager is built from the first selection's object manager so the temporary View
            // is created through it; with no selection a test manager is used instead.
            ObjectsManager man = (e != null) ? new ObjectsManager(e.SktObject.Manager) : ObjectsManager.CreateTestManager();
            View v = man.CreateTempObject<View>();

            // build the evaluation context
            DisplayParams dp = new DisplayParams(0, v, new DummyRenderEngine());
            // vars gathers candidates across all selections, while dp uses mode 0 and a dummy
            // render engine in place of the workspace's engine.
            VariableRefs vars = new VariableRefs();
            foreach (Selection e2 in _pSelections)
            {
                if (e2.SktObject.IsA(TypeID.Lbl))
                {
                    PointD pos = PointD.Origin;
                    Dimensioned dim = e2.SktObject as Dimensioned;

                    // get subselections
                    int subSelectionCnt = e2.SubSelectCount();
                    // A selection's subselections are placed in dp only for its own candidate
                    // query and are cleared afterwards, so the next label does not inherit them.
                    if (subSelectionCnt > 0)
                        dp.subSelections.AddRange(e2.GetSubSelections());

                    // Column schedules keep the origin as their position. Other dimensioned
                    // objects use the low corner of their label's bounding cube with Z dropped, or
                    // the automatic label position when they have no label.
                    if (!dim.IsA(TypeID.COL_SCHED))
                    {
                        Lbl label = dim.GetLabel();
                        if (label != null)
                        {
                            BoundingCube bc = label.GetBoundingCube(dp);
                            pos = bc.Lo.NoZ();
                        }
                        else
                            pos = dim.GetAutoLabelPosition();
                    }

                    (e2.SktObject as Dimensioned).GetVariableCandidates(dp, pos, vars, true, false);

                    // clear subselections
                    if (subSelectionCnt > 0)
                        dp.subSelections.Clear();
                }
            }
            return ScopePrim.GetEvaluatedSketchCalc(item, vars);
        }

        public bool DebugFlagOn(DEBUG_FLAGS flag)
        {
            return _pView.IsDebugFlagOn(flag);
        }

        /// <summary>
        /// Switches the view to the level that holds objPtr; a null object or an object already on
        /// the current level changes nothing. When the document finds that level by ID, the view's
        /// level ID is set first, then the view, the active edit op's scope and the selection
        /// primitive are refreshed. Unless display flag 64u is on, the toolbar and levels tab are
        /// notified even when the level lookup fails.
        /// </summary>
        public void SetCurrentLevelToObjectLevel(Busi.Base objPtr)
        {
            if (objPtr == null)
                return;

            SCE.SktID levelIDOfObject = objPtr.GetLevel().ID;
            SCE.SktID levelIDOfCurr = GetCurrentLevel().ID;
            if (levelIDOfObject == levelIDOfCurr)
                return;

            Level levelPtr = SktDoc.GetByID<Level>(levelIDOfObject);
            if (levelPtr != null)
            {
                //level change
                _pView.LevelID = levelIDOfObject;

                ViewChanged(false, false, false);
                if (_currEditOp != null)
                    _currEditOp.RefreshScope();
                RefreshSelectPrim();
            }
            if (!_pView.IsDisplayFlagOn(64u))
            {
                SendUINotification(UINotification.UPDATE_TOOL_BAR, null);
                SendUINotification(UINotification.UPDATE_LEVELS_TAB);
            }
        }

        public Level GetExteriorLevel()
        {
            return GetDoc().GetExteriorLevel();
        }

        public bool IsExtLevelSelected
        {
            get { return GetCurrentLevel().IsExteriorLevel; }
        }

        /// <summary>
        /// Ctrl maps to IsCopyMode, which the select commands below read to add to the current
        /// selection instead of replacing it.
        /// </summary>
        public void SetModifierMode(bool isCtrl, bool isShift, bool isAlt)
        {
            IsCopyMode = isCtrl;
            IsShiftMode = isShift;
            IsAltMode = isAlt;
        }

        public void TurnOffDimensionedDialogFlagsForSelected()
        {
            foreach (Base obj in GetSelectedObjs())
                DimensioningDialogFlag.TurnOffFlag(obj);
        }

        /// <summary>
        /// The structure filter comes from data[0] only when it is a string; null, empty or
        /// non-string data means RS.ALL.
        /// </summary>
        private void SelectCompassObjs(MESSAGE_ID msg, List<Object> data)
        {
            string structureFilter;
            if (data != null && data.Count > 0 && data[0] is string)
                structureFilter = (string)data[0];
            else
                structureFilter = RS.ALL;

            // Surface Objects
            Bases compassObjs = new Bases(GetRoofWireFaces(msg, structureFilter));
            // Unselect Other Objects
            bool unselectallobjs = (msg == MESSAGE_ID.SELWCLIPBOBJS) || !IsCopyMode || compassObjs.Count == 0;
            // The selection is cleared first for the clipboard-objects message, outside copy mode,
            // or when nothing matched. For example, with Ctrl held an eaves message that finds 3
            // faces adds them to the existing selection, while one that finds 0 clears it.
            SelectObjs(compassObjs, unselectallobjs);
        }

        /// <summary>
        /// Collects the current level's roof wire faces, always skipping flat ones. Eaves messages
        /// also require the face to point in the requested direction given the document's compass
        /// rotation. SELWCLIPBOBJS applies only the structure filter, and any other message yields
        /// an empty list.
        /// </summary>
        private List<RoofWireFace> GetRoofWireFaces(MESSAGE_ID msg, string structureFilter)
        {
            List<RoofWireFace> filteredRoofwires = new List<RoofWireFace>();
            double compassRotation = SktDoc.CompassRotation;
            foreach (RoofWireFace face in GetCurrentLevel().GetAllRoofWireFaces())
            {
                if (face.FacePlaneEq.IsFlat)
                    continue;

                // This range test relies on the numeric values of the eaves messages lying between
                // SELEAVESEASTOBJS and SELEAVESWESTOBJS.
                if (msg >= MESSAGE_ID.SELEAVESEASTOBJS && msg <= MESSAGE_ID.SELEAVESWESTOBJS)
                {
                    if (face.IsFacingDesiredDirection(msg, compassRotation) && IsIncludedWithStructureFilter(face, structureFilter))
                        filteredRoofwires.Add(face);
                }
                else if (msg == MESSAGE_ID.SELWCLIPBOBJS)
                {
                    if (IsIncludedWithStructureFilter(face, structureFilter))
                        filteredRoofwires.Add(face);
                }
            }
            return filteredRoofwires;
        }

        private bool IsIncludedWithStructureFilter(RoofWireFace rwf, string filter)
        {
            // && binds tighter than ||, so RS.ALL accepts every face, including null. Otherwise
            // the face must be non-null and its group code must equal the filter.
            return filter == RS.ALL || rwf != null && rwf.GetGroup().Code == filter;
        }

        private void SelectMaterialShapeGrouping(MESSAGE_ID message, List<Object> data)
        {
            var structureFilter = default(string);
            // Without a string in data[0] the command returns early and the selection is left
            // untouched.
            if ((data == null) || ((data.Count <= 0) || ((structureFilter = (data[0] as string)) == null)))
                return;
            Bases matshps = new Bases(GetMaterialShapes(message, structureFilter));
            bool unselectallobjs = !IsCopyMode;
            SelectObjs(new Bases(matshps), unselectallobjs);
        }

        /// <summary>
        /// Gathers material shapes from the exterior level's surfaces after structure filtering.
        /// SELWTOTALMATSHPS keeps all remaining surfaces, and any other message narrows them to one
        /// elevation group. Foundation and soffit shapes are skipped, and a missing exterior level
        /// gives an empty list.
        /// </summary>
        private List<MaterialShape> GetMaterialShapes(MESSAGE_ID message, string structureFilter)
        {
            Level level = GetExteriorLevel();
            List<MaterialShape> shapes = new List<MaterialShape>();
            if (level == null)
                return shapes;
            var exteriorSurfaces = level.GetExteriorSurfaces();
            var filteredByStructure = FilterExteriorSurfacesByStructure(exteriorSurfaces, structureFilter);
            var filtered = message == MESSAGE_ID.SELWTOTALMATSHPS ? filteredByStructure : FilterExteriorSurfacesByGrouping(filteredByStructure, message);

            foreach (ExteriorSurface extSurf in filtered)
            {
                foreach (MaterialShape shape in extSurf.GetMaterialShapesOnMe())
                {
                    if (!shape.IsFoundationOrSoffit)
                    {
                        shapes.Add(shape);
                    }
                }
            }
            return shapes;
        }

        private List<ExteriorSurface> FilterExteriorSurfacesByGrouping(IEnumerable<ExteriorSurface> exteriorSurfaces, MESSAGE_ID message)
        {
            List<ExteriorSurface> returnValue = new List<ExteriorSurface>();
            foreach (ExteriorSurface exteriorSurface in exteriorSurfaces)
            {
                // The elevation is recomputed from the message for each surface; messages outside
                // the four elevation cases map to Elevation.None.
                if (exteriorSurface.IsInElevationGroup(ConvertMessageIDToCustomReprotGroupElevation(message)))
                {
                    returnValue.Add(exteriorSurface);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Maps elevation messages by compass direction: north to Front, east to Right, south to
        /// Back and west to Left.
        /// </summary>
        private CustomReportGroup.Elevation ConvertMessageIDToCustomReprotGroupElevation(MESSAGE_ID message)
        {
            switch(message)
            {
                case MESSAGE_ID.SELWNORTHELEV:
                    return CustomReportGroup.Elevation.Front;
                case MESSAGE_ID.SELWEASTELEV:
                    return CustomReportGroup.Elevation.Right;
                case MESSAGE_ID.SELWSOUTHELEV:
                    return CustomReportGroup.Elevation.Back;
                case MESSAGE_ID.SELWWESTELEV:
                    return CustomReportGroup.Elevation.Left;
            }
            return CustomReportGroup.Elevation.None;
        }

        private IEnumerable<ExteriorSurface> FilterExteriorSurfacesByStructure(IEnumerable<ExteriorSurface> extSurfs, string structureFilter)
        {
            // For RS.ALL the input sequence itself is returned without building a new list.
            if(structureFilter == RS.ALL)
            {
                return extSurfs;
            }

            List<ExteriorSurface> filtered = new List<ExteriorSurface>();

            Level level = GetExteriorLevel();
            if(level == null)
            {
                return filtered;
            }

            // Only the first group whose code equals the filter is used. An unknown code or a
            // missing exterior level yields an empty result, not all surfaces.
            RoofWireFrameGroup group = level.GetRoofWireFrameGroups().FirstOrDefault(x => x.Code == structureFilter);
            if(group == null)
            {
                return filtered;
            }

            // Each face of the group contributes its 2D polygon, and surfaces are tested against
            // all of them.
            List<Polygon> polygons = group.GetFaces().Select(x => x.Polygon2D).ToList();
            foreach(ExteriorSurface exSurf in extSurfs)
            {
                if(ExtSurfIsInPolygons(exSurf, polygons))
                {
                    filtered.Add(exSurf);
                }
            }
            return filtered;
        }

        /// <summary>
        /// A surface counts as inside when either end of its 2D base segment lies in any of the
        /// polygons; only those two endpoints are tested.
        /// </summary>
        private bool ExtSurfIsInPolygons(ExteriorSurface surf, List<Polygon> polys)
        {
            LineSeg base2D = surf.Get2DSegment();
            foreach (Polygon poly in polys)
            {
                PointD endPoint = base2D.P0;
                if (poly.IsPtInside(endPoint))
                    return true;

                endPoint = base2D.P1;
                if (poly.IsPtInside(endPoint))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Follows the same contract as SelectMaterialShapeGrouping: a string filter in data[0] is
        /// required, and in copy mode the openings are added to the selection.
        /// </summary>
        private void SelectFilteredWallOpenings(SCE.WOPTypeID openingType, List<Object> data)
        {
            var structureFilter = default(string);
            if ((data == null) || ((data.Count <= 0) || ((structureFilter = (data[0] as string)) == null)))
                return;
            List<WallOpening> openings = GetWallOpenings(openingType, structureFilter);
            bool unselectallobjs = !IsCopyMode;
            SelectObjs(new Bases(openings), unselectallobjs);
        }

        /// <summary>
        /// Collects each opening of the requested type from every structure-filtered exterior
        /// surface; openings of other types are skipped, and a missing exterior level gives an
        /// empty list.
        /// </summary>
        private List<WallOpening> GetWallOpenings(SCE.WOPTypeID openingType, string structureFilter)
        {
            List<WallOpening> openings = new List<WallOpening>();
            Level level = GetExteriorLevel();
            if (level == null)
                return openings;
            var extSurfs = level.GetExteriorSurfaces();
            var filteredBySpecificStructure = FilterExteriorSurfacesByStructure(extSurfs, structureFilter);

            foreach (ExteriorSurface extSurf in filteredBySpecificStructure)
            {
                IEnumerable<WallOpening> openingsOnWall = extSurf.GetWallOpenings();
                openings.AddRange(openingsOnWall.Where(x => x.OpeningType == openingType));
            }
            return openings;
        }

        /// <summary>
        /// The availability checks mirror their select commands. Wall openings and material shapes
        /// need a non-null filter, while compass objects fall back to RS.ALL. Each check reports
        /// true when its command would find something to select.
        /// </summary>
        private bool IsSelectAllWallOpeningsAvailable(List<string> data, SCE.WOPTypeID openingType)
        {
            if (data == null || data.Count < 1 || data[0] == null)
            {
                return false;
            }
            return GetWallOpenings(openingType, data[0]).Count > 0;
        }

        private bool IsSelectCompassObjsAvailable(MESSAGE_ID id, List<string> data)
        {
            string structureFilter;
            if (data == null || data.Count < 1 || data[0] == null)
            {
                structureFilter = RS.ALL;
            }
            else
            {
                structureFilter = data[0];
            }
            return GetRoofWireFaces(id, structureFilter).Count > 0;
        }

        private bool IsSelectMaterialShapeGroupAvailable(MESSAGE_ID id, List<string> data)
        {
            if (data == null || data.Count < 1 || data[0] == null)
            {
                return false;
            }
            return GetMaterialShapes(id, data[0]).Count > 0;
        }

        /// <summary>
        /// Matching uses string containment. A name containing RS.ALL selects every roof wire face
        /// on the current level; otherwise every group whose code occurs anywhere in the name adds
        /// its faces, so one name can select several groups. A null name changes nothing, but a
        /// name that matches nothing still clears the selection outside copy mode.
        /// </summary>
        private void SelectRoofByName(string name)
        {
            if (name == null)
                return;

            RoofWireFaces rwfList = new RoofWireFaces();
            Level pLevel = GetCurrentLevel();

            if (name.Contains(RS.ALL))
            {
                rwfList.AddRange(pLevel.GetAllRoofWireFaces());
            }
            else
            {
                foreach (RoofWireFrameGroup rwfg in pLevel.GetRoofWireFrameGroups())
                {
                    if (name.Contains(rwfg.Code))
                    {
                        rwfList.AddRange(rwfg.GetFaces());
                    }
                }
            }
            SelectObjs(new Bases(rwfList), !IsCopyMode);
        }

        /// <summary>
        /// Holds the natural logarithm of its constant, computed once when the type initializes.
        /// </summary>
        private static double LOG_OF_WKSP_ZOOM_UNIT = Math.Log(1.18920711500272);
        private static double gridsizeUS = 2500 * 3.048; // 7620
        private static double gridsizeMetric = 500 * 10; // 5000
    }
}
