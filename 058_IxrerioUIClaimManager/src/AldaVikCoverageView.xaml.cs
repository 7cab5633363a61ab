/*
 * Hosts the coverage screen and takes its presenter through Initialize, which must run before any
 * XAML binding can show presenter data.
 */
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Interaction logic for AldaVikCoverageView.xaml
    /// </summary>
    public partial class AldaVikCoverageView : ControlBase, 
        IViewControl<AldaVikCoveragePresenter, AldaVikCoverageModel>
    {
        /// <summary>
        /// Null until Initialize runs; it is set once there and also serves as the DataContext.
        /// </summary>
        AldaVikCoveragePresenter _presenter;

        ///------------------------------------------------------------------------------
        public AldaVikCoverageView()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Used for dependency injection in the view
        /// </summary>
        /// <param name="presenter"></param>
        public void Initialize( AldaVikCoveragePresenter presenter )
        {
            _presenter = presenter;
            // Bindings in the XAML resolve against the presenter from here on, so the presenter is
            // the one binding source.
            DataContext = _presenter;
        }

        #endregion
    }
}
