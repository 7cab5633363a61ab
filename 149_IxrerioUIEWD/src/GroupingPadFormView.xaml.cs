/*
 * Window that embeds a grouping pad view and, after base initialization, initializes it with the
 * form presenter's GroupPadPresenter. When the window loads, it queues focus on the pad's name
 * field through the dispatcher. Its Loaded handler also left-aligns the pad's right button and the
 * cancel button together. Cancel is forwarded to the presenter, and on close the pad is cleaned up
 * before the base cleanup runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;
using Telerik.Windows.Controls;
using Core.Sys;
using System.Collections.Generic;

namespace Ixrerio.UI.EWD {
    public class GroupingPadFormViewWrapper :
        WindowBase<GroupingPadFormPresenter, GroupingPadFormModel> {
    }

    /// <summary>
    /// Interaction logic for GroupingPadFormView.xaml
    /// </summary>
    public partial class GroupingPadFormView {

        /// <summary>
        /// Construction
        /// </summary>
        public GroupingPadFormView() {
            InitializeComponent();
            LanguageReplacer.Replace(this);

            this.Loaded += GroupingPadFormView_Loaded;
        }


        private void GroupingPadFormView_Loaded(object sender, RoutedEventArgs e) {
            // BeginInvoke runs the focus call after the Loaded handling in progress instead of
            // inside it.
            Dispatcher.BeginInvoke(new Action(_groupingPadView.GiveNameFieldFocus));
        }
        /// <summary>
        /// Initialize the View with the Presenter.
        /// </summary>
        /// <param name="presenter"></param>
        protected override void OnInitialize(GroupingPadFormPresenter presenter) {
            base.OnInitialize(presenter);

            // If base initialization leaves _presenter null, the pad stays uninitialized.
            if (null != _presenter) {
                _groupingPadView.Initialize(_presenter.GroupPadPresenter);
            }
        }



        #region EventHandling

        private void BtnCancelClick(object sender, EventArgs e) {
            _presenter.BtnCancelClick();
        }


        #endregion EventHandling

        /// <summary>
        /// Gives the rightmost buttons a common left alignment within the layout root
        /// </summary>
        void AdjustAlignments() {
            // The pad's right button and the cancel button share one left edge within LayoutRoot.
            var rightmostButtons = new List<FrameworkElement> {
                _groupingPadView._rightBtn,
                _btnCancel
            };
            ControlUtilities.MakeCommonLeftAlignment(
                rightmostButtons,
                LayoutRoot);
        }

        private void GroupingPadFormViewWrapper_Loaded(object sender, RoutedEventArgs e) {
            AdjustAlignments();
        }

        protected override void OnClosedCleanUp() {
            // The embedded pad is cleaned up before the base cleanup runs.
            _groupingPadView.CleanUpControl();
            base.OnClosedCleanUp();
        }
    }
}
