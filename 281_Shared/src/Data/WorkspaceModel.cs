using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Core.Interface.ITables;
using Jalterel.Core.Project;
using System.Linq;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Data.ProjDoc;

namespace Shared.Data
{
    /// <summary>
    /// Wraps an estimate and exposes its sketch documents, levels and display settings.
    /// </summary>
    public class WorkspaceModel
    {
        public EstData Estimate { get; }

        public ISketchWorkspace Workspace
        {
            get => Estimate.SketchHost.Workspace;
            set => Estimate.SketchHost.Workspace = value;
        }

        public AppDocument AppDoc => (AppDocument)Estimate.SketchDocument;

        public bool ShowSketchCam => GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.SketchCam);

        public WorkspaceModel(EstData estimate)
        {
            Estimate = estimate;
        }

        public Sketch.Busi.WrapDocument GetWrapDoc(int i)
        {
            return AppDoc.GetWrapDoc(i);
        }

        public List<SketchDocPropData> SketchDocs
        {
            get
            {
                var sketchDocPropData = new List<SketchDocPropData>();

                for (int i = 0; i < AppDoc.DocCount; ++i)
                {
                    var wrapDoc = GetWrapDoc(i);
                    sketchDocPropData.Add(new SketchDocPropData
                    {
                        ID = i,
                        Name = wrapDoc.SktDoc.Name,
                        Code = wrapDoc.SktDoc.Code,
                    });
                }

                return sketchDocPropData;
            }
        }

        public List<LevelPropData> GetLevelPropData()
        {
            // Works only on the current sketch document; returns null when no document is at that
            // index.
            WrapDocument wrapDoc = GetWrapDoc(AppDoc.CurrDocIndex);
            if (wrapDoc == null)
                return null;

            var structure = wrapDoc.SktDoc.GetStructure();

            Level defaultLevel = null;
            var views = new List<View>();
            wrapDoc.SktDoc.GetViews(views, 1u); // the user (sketch) views
            // The default level is the one shown by the first sketch view, if any.
            if (views.Count > 0) defaultLevel = wrapDoc.SktDoc.GetByID<Level>(views[0].LevelID);

            Levels levels = new Levels(structure.GetLevels());
            

            // Levels whose grouping doc is found are kept only when its level in the project is
            // above 2; levels with no grouping doc are always kept.
            levels = new Levels(levels.Where(l => GetGroupingDoc(l.GrpID, out var grpDoc) ? grpDoc.Level > 2 : true));

            var levelsData = new List<LevelPropData>();
            foreach (Level level in levels)
            {
                levelsData.Add(new LevelPropData
                {
                    ID = (long)level.ID,
                    Name = wrapDoc.SktDoc.Host.TranslateGroupNameToDisplay(level.Name),
                    Code = level.Code,
                    Elevation = level.FloorElev,
                    TempOrderData = level.TempOrderData,
                    Default = (levels.Count == 1 || (defaultLevel != null && defaultLevel.ID == level.ID)) //default if the sketch only has one and this is it OR if default matches
                });
            }

            return levelsData;
        }
        
        /// <summary>
        /// Deletes children first, depth-first, so every descendant grouping element is removed
        /// before its parent.
        /// </summary>
        public void RemoveDocAndChildrenFromGrouping(Sketch.Busi.Group group)
        { 
            var childrenGroups = group.ChildrenOfType<Sketch.Busi.Group>();
            foreach (Sketch.Busi.Group childGroup in childrenGroups)
            {
                RemoveDocAndChildrenFromGrouping((Sketch.Busi.Group)childGroup);
            }

            GroupingElement grpElem = new GroupingElement();
            group.InitializeGrpElem(grpElem);
            Estimate.SketchHost.DeleteGroupingElement(grpElem, true);
        }
        // No part calls it; written against another sketch engine's view types and display flags (ViewTypeEnum,
        // ViewDisplayFlagEnum: arrows, corner points, grid labels, preview rooms/openings), which the built Sketch.Busi does not hold.
#if false
        /// <summary>
        /// sets display flags for the sketch screen.
        /// We want to see things by default that no one has access to change manually.
        /// i.e., if there are no rooms, or openings drawn, we want to show the Preview Opening/Room flags by default.
        /// </summary>
        /// <param name="docIndex"></param>
        public void InitializeViewFlags(int docIndex)
        {
            var wrapDoc = GetWrapDoc(docIndex);
            if (wrapDoc == null)
                return;
            
            var views = new List<View>();
            wrapDoc.SktDoc.GetViews(views, (uint)(ViewTypeEnum.VT_Sketch));
            if (views.Count > 0)
            {
                // Only the first sketch view gets these flags; further views are untouched.
                View defaultView = views[0];
                defaultView.SetDisplayFlag((uint)ViewDisplayFlagEnum.VD_DimensionArrows, false);
                defaultView.SetDisplayFlag((uint)ViewDisplayFlagEnum.VD_WallCornerPoints, false);
                defaultView.SetDisplayFlag((uint)ViewDisplayFlagEnum.VD_DimensionText, true);
                defaultView.SetDisplayFlag((uint)ViewDisplayFlagEnum.VD_GridLabels, false);
                defaultView.SetDisplayFlag((uint)ViewDisplayFlagEnum.VD_MeasurementDataOnMouseDown, true);

                defaultView.SetDisplayFlag((uint)ViewDisplayFlagEnum.VD_OpeningsWithPreview, true);
                defaultView.SetDisplayFlag((uint)ViewDisplayFlagEnum.VD_RoomsWithPreview, true);
            }
        }
#endif
        
        /// <summary>
        /// Returns a list of MaterialGroups, for a given sketch index
        /// </summary>
        /// <param name="docIndex"></param>
        /// <returns></returns>
        public List<MaterialGroup> GetFlooringMaterialGroups(int docIndex)
        {
            var wrapDoc = GetWrapDoc(docIndex);
            if (wrapDoc == null)
                return null;

            // The cast assumes the flooring estimator is a CoverFloor and throws otherwise.
            return ((CoverFloor)wrapDoc.SktDoc.GetFlooringEstimator()).MaterialGroups();
        }
        
        /// <summary>
        /// Moves one level in the list, then renumbers order data and reassigns elevations so
        /// elevations stay descending by position. Example: elevations 10,20,0 become 20,10,0 in
        /// list order.
        /// </summary>
        public List<LevelPropData> RearrangeLevels(int fromIndex, int toIndex, List<LevelPropData> levels)
        {
            //creates order of descending data
            List<double> elevationList = levels.Cast<LevelPropData>().Select(levelEdit => levelEdit.Elevation).ToList();
            elevationList.Sort();
            elevationList.Reverse();

            LevelPropData[] arr = new LevelPropData[levels.Count];
            levels.CopyTo(arr);
            // Indexes must be in range; an out-of-range fromIndex throws here.
            LevelPropData item = arr[fromIndex];
            if (fromIndex > toIndex)
            {
                for (int i = fromIndex; i > toIndex; --i)
                {
                    arr[i] = arr[i - 1];
                }
                // This store is repeated just below; the result is the same.
                arr[toIndex] = item;
            }
            else
            {
                // Moving down shifts the items in between up by one; the moved item lands at
                // toIndex below.
                for (int i = fromIndex; i < toIndex; ++i)
                {
                    arr[i] = arr[i + 1];
                }
            }
            arr[toIndex] = item;

            // fix up orderdata representing visual placement of the items
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i].TempOrderData = i;
            }

            // fixes the data in order of decending levels?
            for (int i = 0; i < arr.Length; i++)
            {
                // Elevations stay with positions, not with levels: a moved level takes the
                // elevation of its new slot.
                arr[i].Elevation = elevationList[i];
            }

            return new List<LevelPropData>(arr);
        }

        public bool GetGroupingDoc(int groupId, out GroupingDoc groupDoc)
        {
            return ((ProjectDoc)Estimate.EstimateDoc).Get(groupId, out groupDoc);
        }
    }
}
