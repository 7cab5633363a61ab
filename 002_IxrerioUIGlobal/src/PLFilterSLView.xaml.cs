/*
 * User control implementing IViewControl for PLFilterSLPresenter. Its Initialize only passes the
 * presenter's SLPresenter on to the embedded _smartlist control.
 */
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public partial class PLFilterSLView : ControlBase, IViewControl<PLFilterSLPresenter, PLFilterSLModel>
    {
        public PLFilterSLView()
        {
            InitializeComponent();
        }

        #region IViewControl<PLFilterSLPresenter, PLFilterSLModel> Members

        public void Initialize([NotNull] PLFilterSLPresenter presenter)
        {
            _smartlist.Initialize(presenter.SLPresenter);
        }
        #endregion
    }
}
