/*
 * A window that takes an optional owner and marks Alt+F4 as handled before base key processing.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Core.UI.Extended
{
    public partial class LoadingDialog
    {
        private static readonly Type ControlType = typeof(LoadingDialog);

        public LoadingDialog() : this(null) { }

        public LoadingDialog(UIElement o)
        {
            // Only a Window becomes the owner; null or any other UIElement leaves Owner unset.
            Window owner = o as Window;
            if (owner != null)
            {
                Owner = owner;
            }
            InitializeComponent();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Alt+F4 arrives as Key.System with the real key in SystemKey.
            if (e.Key == Key.System && e.SystemKey == Key.F4)
            {
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }
    }
}
