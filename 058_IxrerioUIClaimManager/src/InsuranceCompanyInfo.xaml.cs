/*
 * Code-behind for an insurance company information window. It turns on verbose WPF data-binding
 * tracing to the console, then loads its XAML and sends the OK click to its presenter.
 */
using System.Diagnostics;
using Ixrerio.UI.ClaimManager;
using Ixrerio.MP.Proj.Presenter.ClaimManager;
using Ixrerio.MP.Proj.Model.ClaimManager;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for InsuranceCompanyInfo.xaml
    /// </summary>
    public class InsuranceCompanyInfoWrapper : Core.UI.WindowBase<InsuranceCompanyInfoPresenter, InsuranceCompanyInfoModel>
    {
    }

    public partial class InsuranceCompanyInfo : InsuranceCompanyInfoWrapper
    {
        public InsuranceCompanyInfo()
        {
            // Adds a console listener to the process-wide WPF binding trace source and sets it to
            // log every level. This runs before InitializeComponent, so bindings created while the
            // XAML loads are traced too.
            PresentationTraceSources.DataBindingSource.Listeners.Add(new ConsoleTraceListener());
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.All;

            InitializeComponent();
        }

        /// <summary>
        /// Sends the click straight to the presenter. There is no null check, so the presenter must
        /// be attached before OK can be clicked.
        /// </summary>
        void OnOkClicked(object sender, System.EventArgs args)
        {
            _presenter.DoOkClick();
        }
    }
}
