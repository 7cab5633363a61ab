/*
 * Code-behind for the depreciation dialog. It connects the navigation bar and the depreciation
 * calc box to sub-presenters of the passed presenter and turns presenter events into message boxes
 * owned by this window. It then hands the presenter to the base dialog. The presenter must be a
 * PVDepreciationPresenter, because it is cast to that type.
 */
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    /// <summary>
    /// Interaction logic for PVDepreciationView.xaml
    /// </summary>
    public partial class PVDepreciationView : PVDialogBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PVDepreciationView()
        {
            InitializeComponent();
        }
        #endregion

        #region Override
        /// <summary>
        /// <see cref="PVDialogBase.OnInitialize"/>
        /// </summary>
        protected override void OnInitialize(PVBasePresenter presenter)
        {
            _pvNavigation.Initialize(presenter.PVNavigationPresenter);
            // The cast throws InvalidCastException if any other presenter type is passed.
            _calcBoxDeprec.Initialize(((PVDepreciationPresenter)presenter).DeprCalcBoxPresenter);
            ((PVDepreciationPresenter) presenter).ShowCalcBoxWarning += (msg) =>
                                                                           {
                                                                               MessageBoxNew.Warning(this, msg, null);
                                                                               // Once the warning call returns, keyboard focus goes
                                                                               // back to the calc box.
                                                                               _calcBoxDeprec.Focus();
                                                                           };
            // This reads the _presenter field, not the parameter, so the field must already be set
            // before this override runs.
            _presenter.ShowMessage += msg => MessageBoxNew.Info(this, msg, null);
            base.OnInitialize(presenter);
        }
        /// <summary>
        /// <see cref="PVDialogBase.OnPVDialogLoaded"/>
        /// </summary>
        protected override void OnPVDialogLoaded()
        {
            if (!_presenter.IsPV)
                return;
        }
        #endregion
    }
}
