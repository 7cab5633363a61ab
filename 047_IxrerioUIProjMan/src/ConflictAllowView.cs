using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    /// <summary>
    /// Wrapper class to allow XAML to specialize on Xaml's lack of interface support.
    /// </summary>
    public class ConflictAllowViewWrapper : WindowBase<ConflictAllowPresenter, ConflictAllowModel>
    {
    }

    /// <summary>
    /// Derived from ConflictAllowViewWrapper, displays the user's editable fields from the ConflictAllowPresenter.
    ///     Interacts and responds with the presenter's user events.
    /// </summary>
    public partial class ConflictAllowView : ConflictAllowViewWrapper,
        IViewControl<ConflictAllowPresenter, ConflictAllowModel>
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConflictAllowView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes this control.
        /// </summary>
        /// <param name="presenter">The ConflictAllowPresenter instance.</param>
        protected override void OnInitialize(ConflictAllowPresenter presenter)
        {
            // One assignment sets both the field and the binding source, so the two always refer
            // to the same presenter.
            DataContext = _presenter = presenter;            
        }

        #endregion
    }
}
