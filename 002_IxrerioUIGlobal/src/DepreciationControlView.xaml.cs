/*
 * Hosts five depreciation check boxes and forwards each one's Click to the matching presenter
 * method, keeping no logic of its own. Initialize must run first with a non-null presenter, which
 * becomes the binding source for LayoutRoot before the presenter is told it is initialized.
 * CleanUpControl undoes that wiring: it clears bindings and data contexts, unhooks the click
 * handlers and drops the presenter so the view no longer holds onto it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Core.UI;
using Core.Sys;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.PLDoc;
using Ixrerio.UI.ProjMergeWizard;

namespace Ixrerio.UI.Global
{
    public partial class DepreciationControlView : ControlBase, IViewControl<DepreciationControlPresenter, DepreciationControlModel>
    {
        /// <summary>
        /// Set only by Initialize and nulled in CleanUpControl; the click handlers dereference it
        /// directly, so they rely on Initialize having run.
        /// </summary>
        private DepreciationControlPresenter _presenter;

        public DepreciationControlView()
        {
            InitializeComponent();
        }

        public void Initialize(DepreciationControlPresenter presenter)
        {
            // A null presenter is ignored, leaving the view unbound and _presenter unchanged.
            if (presenter != null)
            {
                _presenter = presenter;
                LayoutRoot.DataContext = _presenter;
                _presenter.Initialized();
            }
        }
        #region Class methods

        /// <summary>
        /// Each handler passes the original sender and event args through unchanged, so the
        /// presenter can tell which check box fired.
        /// </summary>
        private void DepMaterialClicked(object sender, RoutedEventArgs e)
        {
            _presenter.DepMaterialClicked(sender, e);
        }

        private void DepNonMaterialClicked(object sender, RoutedEventArgs e)
        {
            _presenter.DepNonMaterialClicked(sender, e);
        }

        private void DepRemovalClicked(object sender, RoutedEventArgs e)
        {
            _presenter.DepRemovalClicked(sender, e);
        }

        private void DepOPClicked(object sender, RoutedEventArgs e)
        {
            _presenter.DepOPClicked(sender, e);
        }

        private void DepSalesTaxClicked(object sender, RoutedEventArgs e)
        {
            _presenter.DepSalesTaxClicked(sender, e);
        }

        #endregion Class methods

        #region Cleanup
        public override void CleanUpControl()
        {
            BindingOperations.ClearAllBindings(this);
            BindingOperations.ClearAllBindings(LayoutRoot);
            BindingOperations.ClearAllBindings(_chkDepMaterial);
            BindingOperations.ClearAllBindings(_chkDepNonMaterial);
            BindingOperations.ClearAllBindings(_chkDepRemoval);
            BindingOperations.ClearAllBindings(_chkDepOP);
            BindingOperations.ClearAllBindings(_chkDepSalesTax);

            ClearValue(ContentControl.ContentProperty);
            ClearValue(NameScope.NameScopeProperty);

            // Exceptions from clearing the check box data contexts are swallowed so the rest of
            // the teardown still runs.
            try
            {
                _chkDepMaterial.ClearValue(FrameworkElement.DataContextProperty);
                _chkDepNonMaterial.ClearValue(FrameworkElement.DataContextProperty);
                _chkDepRemoval.ClearValue(FrameworkElement.DataContextProperty);
                _chkDepOP.ClearValue(FrameworkElement.DataContextProperty);
                _chkDepSalesTax.ClearValue(FrameworkElement.DataContextProperty);
            }
            catch (Exception) {}

            // Handlers are unhooked before _presenter is nulled, so no click can reach a null
            // presenter.
            DetachLocalEvents();
            base.CleanUpControl();
            // cleanup up binding to presenter and presenter data context
            _presenter = null;
            LayoutRoot.DataContext = null;
            DataContext = null;
            Resources = null;
        }

        /// <summary>
        /// Removing a handler that is not attached does nothing, so this is harmless to call more
        /// than once.
        /// </summary>
        private void DetachLocalEvents()
        {
            _chkDepMaterial.Click -= new RoutedEventHandler(DepMaterialClicked);
            _chkDepNonMaterial.Click -= new RoutedEventHandler(DepNonMaterialClicked);
            _chkDepRemoval.Click -= new RoutedEventHandler(DepRemovalClicked);
            _chkDepOP.Click -= new RoutedEventHandler(DepOPClicked);
            _chkDepSalesTax.Click -= new RoutedEventHandler(DepSalesTaxClicked);
        }
        #endregion Cleanup
    }
}
