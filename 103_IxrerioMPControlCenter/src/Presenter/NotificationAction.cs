/*
 * Bindable action for a notification: a command with icon and text, visible unless the
 * ShouldBeVisible predicate returns false. Visibility is bound again only when RefreshVisibility
 * raises the change notification.
 */
using System;
using System.Windows.Input;
using Core.Sys.Windows;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class NotificationAction : NotifyingData
    {
        public ICommand Command { get; set; }
        public string Icon { get; set; }
        public string Text { get; set; }
        public Func<bool> ShouldBeVisible { private get; set; }
        public bool IsVisible => ShouldBeVisible == null || ShouldBeVisible.Invoke();

        public void RefreshVisibility()
        {
            base.OnChange(nameof(IsVisible));
        }

        public NotificationAction()
        {
        }
    }
}
