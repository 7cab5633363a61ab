/*
 * Declares the window base type for the coverage-options form presenter and model, plus the form's
 * code-behind. On close, the form disconnects the presenter's DataVal and DataSave, cleans up the
 * embedded options control and then runs base cleanup. Pressing Escape closes the window.
 */
using System.Windows;
using System.Windows.Input;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;

namespace Ixrerio.UI.CovLoss
{
    public class CovOptionsFormWrapper 
        : WindowBase<CovOptionsFormPresenter, CovOptionsFormModel>
    {
    }

    public partial class CovOptionsForm
    {
        CovOptionsControlPresenterBase _covOptsControlPresenter;
        public CovOptionsForm()
        {
            InitializeComponent();
            // Only the width follows the content; the height is not sized to content.
            SizeToContent = SizeToContent.Width;
        }

        protected override void OnClosedCleanUp()
        {
            if (_presenter != null)
            {
                // Disconnect from presenter's action
                _presenter.DataVal = null;
                _presenter.DataSave = null;
            }
            
            if (_covOptsControl != null)
            {
                _covOptsControl.CleanUpControl();
            }
            
            base.OnClosedCleanUp();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handles the key first, and Escape then closes the window.
            base.OnKeyDown(e);
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
