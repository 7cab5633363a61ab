/*
 * Modal window for estimate exceptions that can in turn open an exception-items dialog when its
 * presenter raises ShowExceptionItemsView. OnInitialize stores the presenter and attaches the
 * handler. Cleanup detaches it, so it has to run after OnInitialize.
 */
using System.Windows;
using Ixrerio.MP.ProjPLShared.Presenter;

namespace Ixrerio.UI.ProjPLShared
{
    public partial class EstimateExceptionsView : EstimateExceptionsViewWrapper
    {
        public EstimateExceptionsView()
        {
            SizeToContent = SizeToContent.Manual;
            InitializeComponent();
        }

        protected override void OnInitialize(EstimateExceptionsPresenter presenter)
        {
            // Cleanup reads this field, so calling Cleanup before OnInitialize dereferences null.
            _presenter = presenter;
            _presenter.ShowExceptionItemsView += ShowExceptionItemsView;
            base.OnInitialize(presenter);
        }

        private void ShowExceptionItemsView(ExceptionItemsPresenter presenter)
        {
            var view = new ExceptionItemsView();
            // The presenter is applied before Owner is set and the dialog is shown modally.
            view.Initialize(presenter);
            view.Owner = this;
            view.ShowDialog();
        }

        public void Cleanup()
        {
            _presenter.ShowExceptionItemsView -= ShowExceptionItemsView;
        }
    }
}
