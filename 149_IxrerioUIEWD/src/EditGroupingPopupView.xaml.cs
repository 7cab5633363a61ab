/*
 * Hosts a tabbed grouping-edit popup whose state lives in its presenter. After base
 * initialization, the popup hands the presenter's grouping pad presenter, plus newly built
 * dimension presenters, to three embedded views. Tab changes are steered away from disabled tabs
 * and mirrored into the presenter's CurrentPopupState, and the Marks and PopupState properties
 * read and write straight through to it. The sketch button's size reaches the presenter and the
 * clip only after a change larger than the threshold, and its mouse-up is forwarded to the
 * presenter. Closing the window detaches the event handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.MP.Model;
using static Core.MP.Model.MessageBoxModel;
using Core.Sys;
using Core.UI;
using Core.UI.Converters;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Presenter.Dim;
using Ixrerio.Busi.EstimateData;
using Ixrerio.UI.Proj;


namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Closes the generic WindowBase over this popup's presenter and model types, giving it a
    /// non-generic type name.
    /// </summary>
    public class EditGroupingPopupViewWrapper :
        WindowBase<EditGroupingPopupPresenter, EditGroupingPopupModel>
    {
    }

    /// <summary>
    /// Interaction logic for EditGroupingPopupView.xaml
    /// </summary>
    public partial class EditGroupingPopupView
    {
        #region Construction

        public EditGroupingPopupView()
        {
            InitializeComponent();
            // Subscribing to its own Closed event lets the window undo its subscriptions once it
            // has closed.
            Closed += CleanUpEvents;
        }

        private void CleanUpEvents(object sender, EventArgs e)
        {
            // The handler removes itself first, so it runs once per subscription.
            Closed -= CleanUpEvents;
            sketchImageButton.MouseLeftButtonUp -= sketchImageButton_MouseLeftButtonUp;
        }

        /// <summary>
        /// Initialize the window. The basic flow of the presenter is that one data binds to the presenter. 
        /// When showing as dialog one gets the results of the dialog from presenter.
        /// </summary>
        protected override void OnInitialize(EditGroupingPopupPresenter presenter)
        {
            base.OnInitialize(presenter);

            // If base initialization leaves _presenter null, the embedded views stay
            // uninitialized.
            if (null != _presenter)
            {
                _groupingPadView.Initialize(_presenter.GroupPadPresenter);
                // The grouping pad reuses the presenter's own GroupPadPresenter, while the two
                // dimension views each get a new presenter built around a model owned by the popup
                // presenter.
                _dimControlView.Initialize(new DimControlPresenter(_presenter.DimControlModel));
                _dimAllVarsSLView.Initialize(new DimAllVarsSLPresenter(_presenter.DimAllVarsSLModel));
            }
        }

        #endregion

        #region Event Handler

        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            // Entering the window with the mouse restores full opacity.
            Opacity = 1.0d;
        }

        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        #endregion

        #region Private Methods

        void ShowWarning(string message)
        {
            MessageBoxNew.Warning(
                this,
                message,
                (Result result, MessageBoxModel model) => { });
        }

        #endregion

        #region Construction

        /// <summary>
        /// Property to tell the Popup when to enable the other tabs
        /// </summary>
        public GroupMarks Marks
        {
            // Marks and PopupState both dereference _presenter, so they can be used only after
            // OnInitialize has supplied one.
            get { return _presenter.Marks; }
            set { _presenter.Marks = value; }
        }

        public EditGroupingPopupState PopupState
        {
            get { return _presenter.PopupState; }
            set { _presenter.PopupState = value; }
        }
        #endregion



        private void radTabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RadTabControl tabControl = sender as RadTabControl;

            if (null == tabControl)
                return;

            // A SelectedIndex of -1 (no selection) is ignored.
            if (tabControl.SelectedIndex >= 0)
            {
                // When the newly selected tab is disabled, selection moves to the first enabled
                // tab in item order; for example, selecting index 2 while index 0 is enabled moves
                // it to 0. If no tab is enabled, the selection stays where it is.
                if ((tabControl.Items != null) &&
                    !(tabControl.Items[tabControl.SelectedIndex] as RadTabItem).IsEnabled)
                {
                    foreach (RadTabItem item in tabControl.Items)
                    {
                        if (item.IsEnabled)
                        {
                            tabControl.SelectedIndex = tabControl.Items.IndexOf(item);
                            break;
                        }
                    }
                }
                // The tab index doubles as the presenter's CurrentPopupState and is written only
                // when it differs.
                if (tabControl.SelectedIndex != _presenter.CurrentPopupState)
                {
                    _presenter.CurrentPopupState = tabControl.SelectedIndex;
                }
            }
        }


        #region Sketch resizing
        /// <summary>
        /// The minimum change in the button's width or height, in device-independent units, before
        /// the sketch area is updated.
        /// </summary>
        private const double sizeChangeToUpdate = 50; // on button, in 100% screen res
        /// <summary>
        /// The size last pushed to the presenter; because both start at 0, the first width or
        /// height above 50 triggers an update.
        /// </summary>
        private double buttonPrevWidth;
        private double buttonPrevHeight;

        private void Button_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var button = sender as Control;
            if (button == null) return; // could actually never happen

            // This is done this way, since otherwise on every update would the control size change thus making the update never get applied at all
            if (Math.Abs(button.ActualWidth - buttonPrevWidth) > sizeChangeToUpdate ||
                Math.Abs(button.ActualHeight - buttonPrevHeight) > sizeChangeToUpdate)
            {
                // For example, going from 300x200 to 320x260 updates because the height moved by
                // 60, but going from 300x200 to 340x240 is skipped because neither dimension moved
                // by more than 50.
                _presenter.ImageSize = new Rect(0, 0, button.ActualWidth, button.ActualHeight);
                // The clip uses the same rectangle as the image size, so the sketch is cut off at
                // the button's bounds.
                _sketchClip.Rect = new Rect(0, 0, button.ActualWidth, button.ActualHeight);

                // Remember size for next update
                buttonPrevWidth = button.ActualWidth;
                buttonPrevHeight = button.ActualHeight;
            }
        }

        #endregion Sketch resizing

        /// <summary>
        /// Releasing the left button on the sketch is treated as a click by the presenter.
        /// </summary>
        private void sketchImageButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //propagate MouseUp to Presenter
            _presenter.PictureBoxSketchClick();
        }
    }
}
