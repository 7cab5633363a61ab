/*
 * Modal window listing exception items. Base initialization runs first, then the name text box
 * gets the presenter as its own data context. Remove exposes the localized label.
 */
using Ixrerio.MP.ProjPLShared.Presenter;

namespace Ixrerio.UI.ProjPLShared
{
    public partial class ExceptionItemsView : ExceptionItemsViewWrapper
    {
        public ExceptionItemsView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(ExceptionItemsPresenter presenter)
        {
            base.OnInitialize(presenter);
            // Only this text box binds directly against the presenter.
            _txtName.DataContext = presenter;
        }

        public string Remove { get { return Ixrerio.Data.Res.RS.REMOVE; } }
    }
}
