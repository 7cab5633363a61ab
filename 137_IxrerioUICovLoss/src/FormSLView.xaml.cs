/*
 * Smart-list form window. On initialization it gives the embedded list the presenter's smart-list
 * presenter and wires ShowAddEditForm to open the add/edit dialog, then runs base initialization.
 */
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.UI.CovLoss
{
    public class FormSLViewWrapper : WindowBase<FormSLPresenter, FormSLModel>
    {
    }

    public partial class FormSLView
    {
        public FormSLView()
        {
            InitializeComponent();
            // Manual sizing keeps the window's set size.
            SizeToContent = System.Windows.SizeToContent.Manual;
        }
        protected override void OnInitialize([NotNull] FormSLPresenter presenter)
        {
            _smartList.Initialize(presenter.SmartListPresenter);
            presenter.ShowAddEditForm += OpenDialog<AddEditFormModel,AddEditFormView,AddEditFormPresenter>;
            base.OnInitialize(presenter);
        }
    }
}
