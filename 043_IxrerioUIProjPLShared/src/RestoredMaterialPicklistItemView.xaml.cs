/*
 * User control for one restored material picklist item. Initialize stores the presenter, wires the
 * quantity and percent calculator controls to its sub-presenters, makes it the DataContext, then
 * tells the presenter it is ready. The add/remove link forwards clicks to the presenter and turns
 * red while hovered, restoring its earlier brush on leave.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.ProjPLShared.Presenter;
using CoreUIExtended = Core.UI.Extended;

namespace Ixrerio.UI.ProjPLShared
{
    public partial class RestoredMaterialPicklistItemView : ControlBase, IViewControl<RestoredMaterialPicklistItemPresenter, RestoredMaterialPicklistItemModel>
    {
        #region Fields (2)

        private RestoredMaterialPicklistItemPresenter _presenter;
        /// <summary>
        /// Foreground captured on mouse enter and restored on mouse leave; it stays null until the
        /// first enter.
        /// </summary>
        Brush _original;

        #endregion Fields

        #region Constructors (1)

        public RestoredMaterialPicklistItemView()
        {
            InitializeComponent();

            // Runs after InitializeComponent so the elements it processes already exist.
            LanguageReplacer.Replace(this);
        }

        #endregion Constructors

        #region Methods (5)

        /// <summary>
        /// Sub-views are attached before DataContext is set, and Initialized is called last, once
        /// every binding target is in place.
        /// </summary>
        public void Initialize([NotNull] RestoredMaterialPicklistItemPresenter presenter)
        {
            _presenter = presenter;
            AttachSubViews();
            DataContext = presenter;
            _presenter.Initialized();
        }

        private void AttachSubViews()
        {
            if (_presenter != null)
            {
                // Hides the calc button before the percent control is initialized with this
                // presenter.
                _presenter.PercentPresenter.ShowCalcButton = false;

                _qtyCalc.Initialize(_presenter.QuantityPresenter);
                _clbPercent.Initialize(_presenter.PercentPresenter);
            }
        }

        private void _hyperlinkAddRemove_Click(object sender, RoutedEventArgs e)
        {
            // Clicks that arrive before Initialize has stored a presenter are ignored.
            if (_presenter != null)
            {
                _presenter.OnAddRemoveClicked();
            }
        }

        private void _link_MouseEnter(object sender, MouseEventArgs e)
        {
            _original = _linkAddRemove.Foreground;
            _linkAddRemove.Foreground = new SolidColorBrush(Colors.Red);
        }

        private void _link_MouseLeave(object sender, MouseEventArgs e)
        {
            _linkAddRemove.Foreground = _original;
        }

        #endregion Methods
    }
}
