/*
 * Code-behind for a reports view whose inspection click runs a caller-supplied action held in a
 * dependency property. Navigation and key handling are declined by returning false.
 */
using System;
using System.Windows;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.EW.Menu.Documents
{
    public partial class ReportsView
    {
        public Action ShowInspectionOnPrintAction
        {
            get => (Action)GetValue(ShowInspectionOnPrintActionProperty);
            set => SetValue(ShowInspectionOnPrintActionProperty, value);
        }

        /// <summary>
        /// Registered with RegisterAttached under the wrapper's own name, so the property above
        /// reads and writes this same key.
        /// </summary>
        private static readonly DependencyProperty ShowInspectionOnPrintActionProperty = DependencyProperty.RegisterAttached(nameof(ShowInspectionOnPrintAction), typeof(Action), typeof(ReportsView));

        public ReportsView()
        {
            InitializeComponent();

        }

        private void InspectionClick(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no action has been set.
            ShowInspectionOnPrintAction?.Invoke();
        }
        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            return false;
        }
    }
}
