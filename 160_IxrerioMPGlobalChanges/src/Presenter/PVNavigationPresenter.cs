/*
 * Exposes the navigation model's button list, together with a progress bar presenter that the
 * constructor builds over the model's XactProgressBarModel.
 */
using Core.MP.Presenter.UI;
using Core.Sys;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class PVNavigationPresenter : Presenter<PVNavigationModel>
    {
        #region Constructors

        public PVNavigationPresenter(PVNavigationModel model)
            : base(model)
        {
            XactProgressBarPresenter = new XactProgressBarPresenter(_model.XactProgressBarModel);
        }
        #endregion

        #region Initializes

        public override void Initialized()
        {
        }

        #endregion

        public Core.MP.ViewModel.ButtonListModel ButtonList
        {
            get { return _model.ButtonList; }
        }
        /// <summary>
        /// This property is publicly settable, so the presenter built in the constructor can be
        /// replaced. Nothing here keeps it tied to the model's progress bar model afterwards.
        /// </summary>
        public XactProgressBarPresenter XactProgressBarPresenter { get; set; }

    }
}
