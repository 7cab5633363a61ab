/*
 * Code-behind for the job tax type dialog. It connects the navigation bar to the presenter's
 * navigation presenter and routes ShowMessage to info boxes owned by this window. The base dialog
 * then finishes setup with the same presenter.
 */
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    /// <summary>
    /// Interaction logic for PVJobTaxTypeView.xaml
    /// </summary>
    public partial class PVJobTaxTypeView : PVDialogBase
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PVJobTaxTypeView()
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
            // The _presenter field is used here instead of the parameter, so it must already be
            // assigned when this override is called.
            _presenter.ShowMessage += msg => MessageBoxNew.Info(this, msg, null);

            base.OnInitialize(presenter);
        }

        /// <summary>
        /// <see cref="PVDialogBase.OnPVDialogLoaded"/>
        /// </summary>
        protected override void OnPVDialogLoaded()
        {
            // Returns when IsPV is false; nothing else is done on load.
            if (!_presenter.IsPV)
                return;
        }
        #endregion
    }
}
