/*
 * A dialog that collects another sublimit and leaves the Ok and Cancel decisions to its presenter.
 * The presenter closes the window by raising EventCloseWindow and shows text through
 * EventShowMessage. Both handlers are removed when the window-closed event fires.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Core.UI;
using Core.Sys;
using Core.MP.Model;

namespace Ixrerio.UI.CovLoss
{
    /// <summary>
    /// Interaction logic for OtherSublimitForm.xaml
    /// </summary>
    public partial class OtherSubLimitForm :
        OtherSubLimitFormWrapper
    {
        #region Constructors

        public OtherSubLimitForm()
        {
            InitializeComponent();
        }

        #endregion

        protected override void OnInitialize(OtherSublimitFormPresenter presenter)
        {
            presenter.EventCloseWindow += _presenter_EventCloseWindow;
            presenter.EventShowMessage += _presenter_EventShowMessage;

            presenter.WindowClosedEvent += m =>
            {
                presenter.EventCloseWindow -= _presenter_EventCloseWindow;
                presenter.EventShowMessage -= _presenter_EventShowMessage;
            };

            base.OnInitialize(presenter);
        }

        private void _presenter_EventShowMessage(string obj)
        {
            MessageBoxNew.Info(this, obj);
        }

        private void _presenter_EventCloseWindow()
        {
            this.Close();
        }

        /// <summary>
        /// Does not close the window itself. Closing happens only if the presenter raises
        /// EventCloseWindow.
        /// </summary>
        private void _btnOk_Click(object sender, RoutedEventArgs e)
        {
        _presenter.OkClick();
        }
     
        /// <summary>
        /// Activated fires each time the window becomes active, so focus goes back to _txtBox every
        /// time the user returns to it.
        /// </summary>
        private void WindowBase_Activated(object sender, EventArgs e)
        {
            this._txtBox.Focus();
        }

        /// <summary>
        /// Cancel also goes through the presenter, which decides whether to raise EventCloseWindow.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _presenter.cancelClick();
        }
        
    }

    public class OtherSubLimitFormWrapper :
        WindowBase<OtherSublimitFormPresenter, OtherSublimitFormModel>
    {
    }
}
