/*
 * Settings control that makes its presenter the DataContext. On Save it sends one sketch message,
 * chosen by the _applyToCurrEst box, and then closes its host window, while Cancel closes the
 * window without sending anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Sketch.Interface;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public partial class SketchValbenixItemsUserSettingsViewControl:
        SketchValbenixItemsActionViewBase,
        Core.Sys.IViewControl<SketchValbenixItemsUserSettingsPresenter,
            SketchValbenixItemsUserSettingsModel>
    {
        public SketchValbenixItemsUserSettingsViewControl()
        {
            InitializeComponent();

            // The height comes from the primary screen, for example 0.6 × 1080 = 648
            // device-independent units.
            Height = System.Windows.SystemParameters.PrimaryScreenHeight*0.6;
        }

        public void Initialize(SketchValbenixItemsUserSettingsPresenter presenter)
        {
            Presenter = presenter;
            DataContext = Presenter;
        }

        protected override void DropDownClosed(object dd, EventArgs e)
        {
            var comboBox = dd as RadComboBox;
            if (comboBox != null)
            {
                // Restores the normal border once the list closes.
                comboBox.BorderBrush = DropdownBorderBrush;
            }
        }


        #region Button Controls
        private void SaveBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var wnd = GetWindow(sender);

            var messageId = MESSAGE_ID.SKE_VALBENIX_ITEMS_UPDATE_USER_DEFS_FOR_FUTURE;
            // An indeterminate (null) checkbox counts as unchecked, which keeps the FOR_FUTURE
            // message.
            if (_applyToCurrEst.IsChecked != null && _applyToCurrEst.IsChecked.Value)
            {
                messageId = MESSAGE_ID.SKE_VALBENIX_ITEMS_UPDATE_USER_DEFS_FOR_CURR_FUTURE;
            }

            Presenter?.SendSketchMessage(messageId);
            wnd?.Close();
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            var wnd = GetWindow(sender);
            wnd?.Close();
        }

        private Window GetWindow(object sender)
        {
            var button = sender as Button;
            // Non-button senders yield null, so the caller then leaves the window open.
            if (button == null)
            {
                return null;
            }
            return Window.GetWindow(button);
        }
        #endregion Button Controls
    }
}
