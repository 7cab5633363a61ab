/*
 * Shows a spinning busy indicator. Setting IsBusy starts or stops a storyboard taken from the
 * control's resources. When the change comes from another thread, it is passed to the control's UI
 * thread.
 */
using System;
using System.Windows;
using Core.UI;
using Core.Sys;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace Ixrerio.UI.EWD.Search
{
    public partial class AutoSearchResultsBusyIndicator : ControlBase
    {
        [NotNull]
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(AutoSearchResultsBusyIndicator), new PropertyMetadata(IsBusyChanged));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        Storyboard rotateAnimation;

        public AutoSearchResultsBusyIndicator()
        {
            InitializeComponent();
        }

        private void ControlAnimation(bool isBusy)
        {
            if (rotateAnimation == null)
            {
                // The storyboard is looked up on the first change and then cached.
                rotateAnimation = Resources["RotateAnimation"] as Storyboard;
            }

            if (isBusy)
            {
                // It is started as controllable, with this control as its owner, which Stop(this)
                // needs in order to halt it later.
                rotateAnimation.Begin(this, true);
            }
            else
            {
                rotateAnimation.Stop(this);
            }
        }

        private static void IsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoSearchResultsBusyIndicator control = d as AutoSearchResultsBusyIndicator;
            // A null or non-bool new value counts as not busy.
            bool value = (e.NewValue as bool?) ?? false;

            if (control != null)
            {
                Dispatch(control.Dispatcher, () => control.ControlAnimation(value));
            }
        }

        private static void Dispatch(Dispatcher dispatcher, [NotNull] Action action)
        {
            // The action runs inline when already on the dispatcher's thread or when there is no
            // dispatcher. Otherwise Invoke blocks the caller until the UI thread has run it.
            if (dispatcher != null && dispatcher.CheckAccess() == false)
            {
                dispatcher.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
