using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    /// Wrapper class to allow XAML to specialize on Xaml's lack of interface support.
    /// </summary>
    public class EstimateImportViewWrapper : WindowBase<EstimateImportPresenter, EstimateImportModel>
    {
    }

    /// <summary>
    /// Derived from EstimateImportViewWrapper, displays the user's editable fields from the EstimateImportPresenter.
    ///     Interacts and responds with the presenter's user events.
    /// </summary>
    public partial class EstimateImportView : EstimateImportViewWrapper,
        IViewControl<EstimateImportPresenter, EstimateImportModel>
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EstimateImportView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overrides and assumes responsibility for initializing this view properly.
        /// </summary>
        /// <param name="presenter">The presenter for this view.</param>
        protected override void OnInitialize([NotNull] EstimateImportPresenter presenter)
        {
            // Keeps the presenter for code access. The two import radio buttons share one group,
            // so at most one can be checked.
            _presenter = presenter;
            // Bindings resolve against the presenter from this point. Until then the dialog has no
            // source for its values.
            DataContext = _presenter;
        }

        #endregion
    }
}
