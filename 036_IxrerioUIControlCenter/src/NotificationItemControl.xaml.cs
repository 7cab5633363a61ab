/*
 * Button whose DataContext is a NotificationItem. It hands that item a callback so the presenter
 * can ask for rejection details through a modal dialog and get the result back synchronously.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Core.UI;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.UI.ControlCenter.Dialogs;

namespace Ixrerio.UI.ControlCenter
{
    public partial class NotificationItemControl : Button, IComponentConnector
    {
        public NotificationItemControl()
        {
            InitializeComponent();

            DataContextChanged += NotificationItemControl_DataContextChanged;
        }

        /// <summary>
        /// Null whenever the DataContext is not a NotificationItem.
        /// </summary>
        private NotificationItem Presenter => this.DataContext as NotificationItem;

        public bool IsHistoryItem
        {
            get { return (bool)GetValue(IsHistoryItemProperty); }
            set { SetValue(IsHistoryItemProperty, value); }
        }

        private static readonly DependencyProperty IsHistoryItemProperty =
            DependencyProperty.Register(nameof(IsHistoryItem), typeof(bool), typeof(NotificationItemControl));

        private void NotificationItemControl_DataContextChanged(object o, DependencyPropertyChangedEventArgs e)
        {
            var notificationItem = e.NewValue as NotificationItem;
            // Other data contexts, including null, are ignored.
            if(notificationItem != null)
            {
                notificationItem.GetRejectionData = ShowRejectionDialog;
            }
        }
        private RejectAssignmentResult ShowRejectionDialog()
        {
            var dialog = new AssignmentRejectionDialog { Owner = Application.Current.MainWindow };
            // ShowDialog, wrapped by ApplyAndRemoveOpacity with this control, blocks until the
            // dialog closes; the result is read only after it returns.
            UIWindowBase.ApplyAndRemoveOpacity(this, dialog.ShowDialog);
            return dialog.RejectAssignmentResult;
        }
    }
}
