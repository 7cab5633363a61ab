/*
 * Exposes a smart list and read-only properties over a SketchConstructionSLModel. The presenter
 * keeps no state of its own: State, IsSystem, RegionSettingsContainerDoc and EnableInputControls
 * are read from the model on each access, and FillSL is handed straight to the model.
 */
using Core.Sys;
using Ixrerio.MP.Proj.Model;
using Core.MP.Presenter;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences.Sketch;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Sketch
{
    public class SketchConstructionSLPresenter : Presenter<SketchConstructionSLModel>
    {
        public SketchConstructionSLPresenter(SketchConstructionSLModel model)
            : base(model)
        {
            // The smart list presenter is built once, on the same model object this presenter
            // reads from. Its setter is private, so the view can read it but cannot replace it.
            SmartListPresenter = new SmartListPresenter(model, false);
            SmartListPresenter.ShowGroupPanel = false; //no grouping
        }

        public override void Initialized()
        {}

        #region Properties
        public SmartListPresenter SmartListPresenter { get; private set; }

        public IXm8State State //S7232
        {
            get { return _model.State; }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Passes the call straight to the model. The presenter holds no copy of the list contents,
        /// so there is nothing here to refresh afterwards.
        /// </summary>
        public void FillSL()
        {
            _model.FillSL();
        }
        #endregion

        public bool IsSystem //S7232
        {
            get { return _model.IsSystem; }
        }

        public RegionSettingsContainerDoc RegionSettingsContainerDoc //S7233
        {
            get { return _model.RegionSettingsContainerDoc; }
        }

        public bool EnableInputControls //S7236
        {
            get { return _model.EnableInputControls; }
        }
    }
}
