/*
 * Builds sketch models that share the workspace controller, estimate data and sketch operations
 * given at construction. Each call returns a new model. The dimensioning model also gets a new
 * AddGroupHelper over the controller and estimate data.
 */
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project.ProjDoc;
using Sketch.Busi;
using Core.Busi;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi;
using Shared.SyncQueue.Interfaces;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.Transfer;
using Shared.Caching;
using Core.Sys.XactDocs;
using Ixrerio.Data.ProjDoc;
using Sketch.CoreEnumerations;

using Xm8Operations;
using Sketch.Busi.Data;
using Sketch.UI.Logic;
using Sketch.CoreInterface;
using Sketch.Interface;
using Shared.Project.SketchDimensioning;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Forms;
using Shared.Project.SketchProperties;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.PL;

namespace Shared.Project
{
    public class SketchModelFactory
    {
        private EstData _estData;
        private ISketchOperations _sketchOps;
        private WorkspaceController _controller;

        public SketchModelFactory(WorkspaceController controller, EstData estData, ISketchOperations sketchOps)
        {
            _estData = estData;
            _sketchOps = sketchOps;
            _controller = controller;
        }

        /// <summary>
        /// The optional grouping name and property are passed through to the model unchanged, as
        /// null when omitted.
        /// </summary>
        public SketchDimensioningModel CreatbrimeRelDimensioningModel(string groupingName = null, Property groupingTypeProperty = null)
        {
            var addGroupHelper = new AddGroupHelper(_controller, _estData);
            return new SketchDimensioningModel(_sketchOps, addGroupHelper, groupingName, groupingTypeProperty);
        }

        /// <summary>
        /// This model needs only the sketch operations.
        /// </summary>
        public SketchPropertiesModel CreatbrimeRelPropertiesModel()
        {
            return new SketchPropertiesModel(_sketchOps);
        }
    }
}
