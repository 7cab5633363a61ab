/*
 * A small dialog bound to RequestDataFormPresenter. Pressing Return submits through the
 * presenter's OnOk, and the presenter's close event closes the window.
 */
using System.Windows;
using System.Windows.Input;
using Core.Sys;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.MP.VelmeRo.Presenter;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.MP.VelmeRo.Model;

namespace Ixrerio.UI.DataTransfer
{
    public class RequestDataFormWindow : WindowBase<RequestDataFormPresenter, RequestDataFormModel>
    {
    }

    public partial class RequestDataFormView : RequestDataFormWindow
    {
        public RequestDataFormView()
        {
            InitializeComponent();
        }

        private void CheckForEnterPressed(object sender, KeyEventArgs e)
        {
            // Only Return submits. Other keys, and a null event argument, are ignored.
            if (e != null && e.Key == Key.Return)
            {
                _presenter.OnOk();
            }
        }

        protected override void OnInitialize(RequestDataFormPresenter presenter)
        {
            base.OnInitialize(presenter);

            // Close is subscribed after base initialization, so the presenter can dismiss this
            // dialog itself.
            _presenter.EventCloseWindow += this.Close;
            
            // default the focus into the masked textbox
            _maskTxtBox.Focus();
        }

    }
}
