/*
 * Shows every coverage limit of an estimate in a window that hosts a LimitsControl. The control
 * gets its own presenter, built over the same EstimateData. The form presenter's DataVal and
 * DataSave events call that presenter's ValidateData and SaveData, and its messages appear as info
 * boxes. The window-closed handler undoes all three hookups.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.UI.CovLoss
{
    /// <summary>
    /// This class is a view of all the Limits/Coverages in an Estimate (EstData).
    /// </summary>
    public partial class LimitsForm :
        LimitsFormWrapper
    {
        #region Constructors

        public LimitsForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Use this method to fully initialize the form
        /// </summary>
        public void OnInitialize(LimitsFormPresenter presenter)
        {
            this._presenter = presenter;
            this.DataContext = _presenter;

            // Both presenters work on the same EstimateData object, so validation and saving act
            // on one shared estimate.
            var ldPresenter = new LimitsControlPresenter(
                new LimitsControlModel(_presenter.EstimateData)
                );
            _limitsControl.Initialize(ldPresenter);
            _presenter.DataVal += ldPresenter.ValidateData;
            _presenter.DataSave += ldPresenter.SaveData;
            ldPresenter.EventShowMessage += _presenter_EventShowMessage;

            _presenter.WindowClosedEvent += m =>
               {
                   _presenter.DataVal -= ldPresenter.ValidateData;
                   _presenter.DataSave -= ldPresenter.SaveData;
                   ldPresenter.EventShowMessage -= _presenter_EventShowMessage;
               };

            // Called last, after the control and event wiring are in place.
            base.OnInitialize(presenter);
        }
        protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Escape closes the window without setting DialogResult, the same as Cancel.
			if (e.Key == Key.Escape)
				this.Close();
		}
        private void _presenter_EventShowMessage(string obj)
        {
            MessageBoxNew.Info(this, obj);
        }

        #endregion

        private void _btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The dialog closes with DialogResult true only when OkClick reports success.
            // Otherwise the window stays open.
            if ( _presenter.OkClick() ) {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void _cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }

    public class LimitsFormWrapper :
        WindowBase<LimitsFormPresenter, LimitsFormModel>
    {
    }

}
