using Services.Core;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.UI.Logic;
using System;
using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using System.Linq;
using Core.Interface.ITables;
using Jalterel.Core.Project.v10_1;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Core.Sys.ScaledXML.v10_1;
using Sketch.Busi.Xm3d;
using Sketch.CoreInterface;

namespace Shared.Data
{
    public class WorkspaceModel
    {
        /// <summary>
        /// If the sketch grouping depth value is 2, then it will display the sketch
        /// documents for that given estimate/appraisal along the side panel. 
        /// </summary>
        public const int SKETCH_GROUPING_DEPTH = 2;
        private AppDocument _appDoc;
        private SketchClient _client;
        private EDPL _edpl;

        public bool NoItems { get; private set; }
        
        public ISketchWorkspace SketchWorkSpace 
        {
            get
            {
                return _client.Workspace;
            }
            set
            {
                _client.Workspace = value;
            }
        }

        /// <summary>
        /// Document structure for sketch estimate
        /// </summary>
        public AppDocument AppDoc
        {
            get { return _appDoc; }
        }

        /// <summary>
        /// Sketch estimate
        /// </summary>
        public EstData Estimate
        {
            get 
            {
                return _edpl.ED; 
            }
        }

        /// <summary>
        /// Underlying EDPL for sketch estimate
        /// </summary>
        public EDPL EDPL
        {
            get
            {
                return _edpl;
            }
        }


        public void Close()
        {
            _appDoc = null;
            _client.Close();
            _client = null;

            _edpl.Close();
            _edpl = null;
        }

        public WorkspaceModel(EDPL edpl)
        {
            _edpl = edpl;
            _client = _edpl.ED.SketchHost;
            _appDoc = (AppDocument)_edpl.ED.SketchDocument;

            // NoItems is taken from a freshly constructed WorkspaceCreateParams, so it holds that
            // type's default value rather than anything read from the estimate.
            WorkspaceCreateParams cp = new WorkspaceCreateParams();
            NoItems = cp.NoItems;
        }

        public void OpenSketchDocument(ISketchWorkspace workspace)
        {
            _appDoc = (AppDocument)EDPL.ED.SketchDocument;

            WorkspaceCreateParams cp = new WorkspaceCreateParams();
            NoItems = cp.NoItems;

            //the ISketchWorkspace event system is broken, so now that
            //are able to create a sketch document, we wire up the SketchWorkSpace
            //for communications back to the sketch application.
            SketchWorkSpace =  workspace;
        }

        public WrapDocument GetWrapDoc(int i)
        {
            if (_appDoc != null)
            {
                return _appDoc.GetWrapDoc(i);
            }
            
            return null;
        }

        /// <summary>
        /// Gets the sketch Doc Property Data information where there is a list containing the sketch Document ID, Name, and Code well.
        /// </summary>
        /// <returns>List of type SketchDocPropData well holding the sketch document ID, Name, and Code</returns>
        public List<SketchDocPropData> SketchDocs
        {
            get
            {
                if (_appDoc != null)
                {
                    List<SketchDocPropData> result = new List<SketchDocPropData>();

                    for (int index = 0; index < _appDoc.DocCount; index++)
                    {
                        WrapDocument doc = GetWrapDoc(index);
                        SketchDocPropData data = new SketchDocPropData();

                        data.ID = index;
                        data.Name = doc.SktDoc.Name;
                        data.Code = doc.SktDoc.Code;

                        result.Add(data);
                    }

                    return result;
                }

                return null;
            }
        }
        /// <summary>
        /// Returns null when docIndex has no wrap document. A level is marked Default when it is
        /// the only level, or when it matches the current object of the first view returned by
        /// GetViews.
        /// </summary>
        public List<LevelPropData> GetLevelPropData(int docIndex)
        {
            WrapDocument wrapDoc = GetWrapDoc(docIndex);

            if (wrapDoc == null)
                return null;

            Structure structure = wrapDoc.SktDoc.GetStructure(StructureType.CEILING);

            //retrieve the default level from the last view
            Level defaultLevel = null;
            List<View> views = new List<View>();
            wrapDoc.SktDoc.GetViews(views, 2u);
            if (views.Count > 0)
            {
                defaultLevel = (Level)wrapDoc.SktDoc.GetObjByPath(views[0].GetCurrent());
            }

            Levels levels = new Levels();
            structure.GetObjsByType(TypeID.LEVEL, levels);

            // A level is kept when its group ID has no grouping doc, or when that grouping doc
            // sits deeper than level 2 in the estimate.
            levels = new Levels(from l in levels
                                where !GetGroupingDoc(l.GrpID, out var groupdoc) ||
                                      groupdoc.Level(EDPL.ED.EstimateDoc) > 2
                                select l);

            List<LevelPropData> output = new List<LevelPropData>();
            for (int i = 0; i < levels.Count; i++)
            {
                output.Add(new LevelPropData()
                {
                    ID = levels[i].ID,
                    Name = wrapDoc.SktDoc.GetHost().TranslateGroupNameToDisplay(levels[i].Name),
                    Code = levels[i].Code,
                    Elevation = levels[i].FloorElev,
                    Default = (levels.Count == 1 || defaultLevel != null && defaultLevel.ID == levels[i].ID)

                });
            }
            return output;
        }

        /// <summary>
        /// Children are removed depth-first before this group. Each grouping element is deleted
        /// only when the host exists.
        /// </summary>
        public void RemoveDocAndChildrenFromGrouping(Sketch.Busi.Group group)
        {
            //retrieve object group for removal for even though the sketch document has beein removed
            // we will need to make sure that sub-documents of unknown type are removed as well.
            //NOTE: This can happen when sketch creates a new object and we get it before the name has been changed to
            // reflect that it has been saved.
            Sketch.Busi.Groups tmpgroup = new Sketch.Busi.Groups();
            // The true argument is passed so that nested groups are collected as well.
            group.GetChildrenByType(TypeID.GROUP, tmpgroup, true);
            foreach (Sketch.Busi.Group sketchDoc in tmpgroup)
            {
                RemoveDocAndChildrenFromGrouping(sketchDoc);            
            }

            GroupingElement grpelem = new GroupingElement();
            group.InitializeGrpElem(grpelem);
            if(_appDoc.iHost != null)
                _appDoc.iHost.DeleteGroupingElement(grpelem, true);
        }

        /// <summary>
        /// Sets the estimate's interface window active so when the sketch is closed in this container the UI will retain focus
        /// </summary>
        public void SetSketchWindowActive(bool active)
        {
            EDPL.ED.SketchHost.WindowActive = active;
        }

        /// <summary>
        /// Initializes the View Flags so that the sketch GUI is set to its default view
        /// </summary>
        /// <param name="docIndex">Index of the sketch document</param>
        public void InitializeViewFlags(int docIndex)
        {
            WrapDocument doc = this.GetWrapDoc(docIndex);
            if (doc != null)
            {
                List<View> views = new List<View>();
                doc.SktDoc.GetViews(views, 2U);
                if (views.Count > 0)
                {
                    View view = views[0];
                    //all of the below flags are false by default.  The below flags are set so the default sketch view is:
                    //cursor in xact-mode, and viewport in wall view, but not showing the 2D view, and sketchcam is not visible
                    view.SetDisplayFlag((uint)DisplayFlag.Iso, false);
                    view.SetDisplayFlag((uint)DisplayFlag.Cam2D, false);
                    view.SetDisplayFlag((uint)DisplayFlag.View3D, true);
                    view.SetDisplayFlag((uint)DisplayFlag.Sketchcamview, false);
                    view.SetDisplayFlag((uint)DisplayFlag.Xactcursor, true);
                    view.SetDisplayFlag((uint)DisplayFlag.Wallview, true);
                    view.SetDisplayFlag((uint)DisplayFlag.Xcutbackgroundcolor, true);
                }
            }
        }

        /// <summary>
        /// A GUI flag that determines if the SketchCam should be made available to the user.
        /// </summary>
        public bool ShowSketchCam
        {
            get
            {
                return GlobalXm8StateWrapper.Xm8State.IsAvailable(Jalterel.Core.Project.AvailableEnum.SketchCam);
            }
        } 
        
        /// <summary>
        /// Gets the Material Groups for the given docIndex
        /// </summary>
        public List<MaterialGroup> GetFlooringMaterialGroups(int docIndex)
        {
            WrapDocument doc = GetWrapDoc(docIndex);
            if (doc == null)
                return null;

            return ((CoverFloor)doc.SktDoc.GetFlooringEstimator()).MaterialGroups();  
        }

        /// <summary>
        /// The rows are reordered, but the sorted elevations stay in place, so the list remains
        /// ordered from highest to lowest. For example, with elevations 20, 10, 0, moving row 2 to
        /// index 0 gives that row 20, and the other rows shift down to 10 and 0. Both indexes must
        /// be within the list.
        /// </summary>
        public List<LevelPropData> RearrangeLevels(int fromIndex, int toIndex, List<LevelPropData> levels)
        {
            //get and sort the current elevations
            List<double> elevations = levels.Cast<LevelPropData>().Select((levelEdit) => levelEdit.Elevation).ToList();
            elevations.Sort((a, b) => a.CompareTo(b));
            elevations.Reverse();

            LevelPropData[] output = new LevelPropData[levels.Count];
            // CopyTo copies references, so the Elevation writes below also change the
            // LevelPropData objects in the caller's list.
            levels.CopyTo(output);

            LevelPropData temp = output[fromIndex];

            if (fromIndex > toIndex)
            {
                for (int i = fromIndex; i > toIndex; --i)
                    output[i] = output[i - 1];
                output[toIndex] = temp;
            }
            else
            {
                for (int i = fromIndex; i < toIndex; ++i)
                    output[i] = output[i + 1];
            }
            output[toIndex] = temp;

            //reset the elevation values, so they stay in order.
            for (int i = 0; i < output.Length; ++i)
                output[i].Elevation = elevations[i];

            return new List<LevelPropData>(output);
        }

        public bool GetGroupingDoc(int groupId, out Ixrerio.Data.ProjDoc.GroupingDoc groupDoc)
        {
            return ((Ixrerio.Data.ProjDoc.ProjectDoc)EDPL.ED.EstimateDoc).Get(groupId, out groupDoc);
        }
    }
}
