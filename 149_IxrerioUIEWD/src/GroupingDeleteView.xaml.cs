/*
 * Window for deleting groupings, driven by its presenter. The view applies language replacement
 * after building the XAML, then on initialization binds the presenter as DataContext and
 * subscribes Close to the presenter's EventCloseWindow, so the presenter can close the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;
using Core.Sys;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.EWD {
    public class GroupingDeleteViewWrapper :
        WindowBase<GroupingDeleteViewPresenter, GroupingDeleteViewModel> {

    }

    /// <summary>
    /// Interaction logic for GroupingDeleteView.xaml
    /// </summary>
    public partial class GroupingDeleteView {

        #region Construction

        public GroupingDeleteView() {
            InitializeComponent();
            // Language replacement runs after InitializeComponent, so the XAML elements already
            // exist.
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Initialize the view.
        /// </summary>
        /// <param name="presenter"></param>
        protected override void OnInitialize([NotNull] GroupingDeleteViewPresenter presenter) {
            DataContext = presenter;
            presenter.EventCloseWindow += Close;
            base.OnInitialize(presenter);
        }

        #endregion
    }
}
