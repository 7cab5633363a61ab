/*
 * A window for estimate group codes. Its smart list is bound to the presenter's list presenter.
 * When the presenter raises ShowAddEdit, it opens a modal GroupCodeView for the given model, and
 * the dialog's close is reported back through AddEditClosed.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    public partial class EstGroupSLView : EstGroupSLViewWrapper
    {
        #region Constructor

        public EstGroupSLView()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
            // Set after InitializeComponent, so it overrides any sizing from the markup.
            SizeToContent = SizeToContent.Manual;
        }

        #endregion

        #region Override Methods
        protected override void OnInitialize([NotNull] EstGroupSLPresenter presenter)
        {
            _smartList.Initialize(presenter.SmartListPresenter);
            presenter.ShowAddEdit += ShowAddEdit;
            base.OnInitialize(presenter);
        }

        #endregion

        #region Events

        private void ShowAddEdit([NotNull] GroupCodeViewModel model)
        {
            var view = new GroupCodeView();
            var pre = new GroupCodeViewPresenter(model);
            view.Initialize(pre);
            view.SetOwner(this);

            // Subscribed before ShowDialog because that call blocks until the dialog closes; a
            // later subscription would miss the close event.
            pre.WindowClosedEvent += _presenter.AddEditClosed;

            view.ShowDialog();
        }

        #endregion
    }

    public class EstGroupSLViewWrapper : WindowBase<EstGroupSLPresenter, EstGroupSLModel>
    {
    }
}
