/*
 * Sets up the macro save window around its presenter. The window becomes the binding source and
 * gives the presenter a way to show warnings. The code box is limited to the presenter's mask
 * character and the description to 60 characters. The code box is then focused before base
 * initialization runs.
 */
using Core.MP;
using Core.MP.Model;
using Core.UI;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using Ixrerio.MP.EWD.Presenter.Macro;

namespace Ixrerio.UI.EWD
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification="DisposableWindow.DisposeObject() will call code to dispose fields.")]
    public partial class MacroSaveView : MacroSaveViewWindow
    {
        public MacroSaveView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(MacroSavePresenter presenter)
        {
            DataContext = presenter;
            // The presenter calls this delegate to raise a warning box owned by this window.
            presenter.ShowWarning = ShowWarning;
            //force the mask to be 30x
            _txtCode.ClearDynamicMask();
            var maskchar = _txtCode.AddDynamicMaskChar(presenter.CodeCharMask, true);
            _txtCode.CustomMask = string.Format("{0}{1}", 30, maskchar);

            _txtDescription.MaxLength = 60;

            _txtCode.Focus();
            base.OnInitialize(presenter);
        }

        private void ShowWarning(string message, MessageBoxModel.MessageBoxDialogClosed callback)
        {
            MessageBoxNew.Warning(this, message, callback);
        }
    }
}
