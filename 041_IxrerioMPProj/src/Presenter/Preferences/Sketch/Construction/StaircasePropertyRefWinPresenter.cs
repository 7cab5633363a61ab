/*
 * Presents a dialog whose three properties pass straight through to the model, with no change
 * notifications. The presenter stores and returns whatever state, EDPL and estimate references it
 * is given, and does no setup of its own when initialized.
 */
using Ixrerio.Busi.EDPL;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction
{
    public class StaircasePropertyRefWinPresenter : PresenterDialog<StaircasePropertyRefWinModel>
    {
        #region Ctors and Data Members

        public StaircasePropertyRefWinPresenter([NotNull] StaircasePropertyRefWinModel model)
            : base(model)
        {}

        #endregion

        #region Event Functions

        /// <summary>
        /// Left empty, so initializing the dialog adds no work in this presenter.
        /// </summary>
        public override void Initialized()
        {
        }
        #endregion

        #region Data Functions

        [CanBeNull]
        public IXm8State Xm8state
        {
            get { return _model.Xm8state; }
            // Only the model's reference is replaced; bound views get no OnChange for it.
            set { _model.Xm8state = value; }
        }

        /// <summary>
        /// Unlike the state and estimate data, this value is marked as never null.
        /// </summary>
        [NotNull]
        public EDPL Edpl
        {
            get { return _model.Edpl; }
            set { _model.Edpl = value; }
        }

        [CanBeNull]
        public EstData EstData
        {
            get { return _model.EstData; }
            set { _model.EstData = value; }
        }
        #endregion
    }
}
