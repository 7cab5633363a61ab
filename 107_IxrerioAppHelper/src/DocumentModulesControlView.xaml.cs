using Core.UI;
using System.Windows;
using Ixrerio.MP.Proj.Presenter.DataTransfer;

namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Interaction logic for DocumentModulesView.xaml
    /// </summary>
    public partial class DocumentModulesView
    {        

        public DocumentModulesView()
        {
            InitializeComponent();
            DataContextChanged += DocumentModulesViewDataContextChanged;
        }

        /// <summary>
        /// The busy indicator is cleared only when a DocumentModulesControlPresenter arrives. Any
        /// other context, including null, leaves the indicator and the inner view untouched.
        /// </summary>
        private void DocumentModulesViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var presenter = DataContext as DocumentModulesControlPresenter;
            if (presenter != null)
            {
                _busyIndicator.IsBusy = false;
                _documentModuleView.Initialize(presenter);
            }
        }
    }
}
