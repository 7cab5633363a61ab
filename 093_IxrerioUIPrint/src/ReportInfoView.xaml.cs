using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for ReportInfoView.xaml
    /// </summary>
    public partial class ReportInfoView : ControlBase, IViewControl<ReportInfoPresenter, ReportInfoModel>
    {
        #region Constructor(s)

        public ReportInfoView()
        {
            InitializeComponent();

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the view and sets the data context with the supplied presenter.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        public void Initialize(ReportInfoPresenter presenter)
        {
            // DataContext is set before the null check, so a null presenter still clears any
            // earlier binding source instead of leaving a stale one.
            DataContext = presenter;

            if (presenter != null)
            {
                // Initialized is only signalled once the presenter is the data context, so
                // bindings it triggers resolve against this view.
                presenter.Initialized();
            }
        }
        #endregion
    }
}
