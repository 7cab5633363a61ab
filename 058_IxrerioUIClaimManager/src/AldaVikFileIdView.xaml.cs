/*
 * Hosts the file-id screen and wires its presenter in Initialize: the presenter becomes the
 * DataContext, and its ShowClientInfo event opens a client-information sub view. CleanUpControl
 * removes that handler again. CleanUpControl reads _presenter, so Initialize must have run before
 * it.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for AldaVikFileIdView.xaml
    /// </summary>
    public partial class AldaVikFileIdView : ControlBase, 
        IViewControl<AldaVikFileIdPresenter, AldaVikFileIdModel>
    {
        /// <summary>
        /// Null until Initialize runs. CleanUpControl dereferences it to unsubscribe.
        /// </summary>
        AldaVikFileIdPresenter _presenter;

        ///------------------------------------------------------------------------------
        public AldaVikFileIdView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Used for dependency injection in the view
        /// </summary>
        /// <param name="presenter"></param>
        public void Initialize( AldaVikFileIdPresenter presenter )
        {
            _presenter = presenter;
            DataContext = _presenter;
            // The presenter raises this event with the sub view's presenter. CleanUpControl undoes
            // it, so the presenter keeps no handler pointing at this control after cleanup.
            _presenter.ShowClientInfo += ShowClientInfo;
        }

        /// <summary>
        /// Command to clean up the control.
        /// </summary>
        public override void CleanUpControl( )
        {
            // Undoes the subscription made in Initialize before the base class does its own
            // cleanup.
            _presenter.ShowClientInfo -= ShowClientInfo;
            base.CleanUpControl( );
        }
        #endregion
        #region Private

        ///------------------------------------------------------------------------------
        /// <summary>
        /// Pop up sub view for Client Information
        /// </summary>
        ///------------------------------------------------------------------------------
        private void ShowClientInfo( [NotNull] InsCompanyInfoPresenter presenter )
        {
            var subview = new InsCompanyInfoView( );
            // The sub view gets its presenter before it is owned and shown, so its bindings have
            // data when it appears.
            subview.Initialize( presenter );
            // Ties the sub view to this control before it is shown.
            subview.SetOwner( this );
            subview.ShowDialog( );
        }
        #endregion
    }
}
