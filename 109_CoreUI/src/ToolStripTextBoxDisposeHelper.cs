// Written for this project from its callers (Ixrerio.UI.Reporting's FrmMain; 074, 093 and 202 call it the same way):
// no part holds it. Only the member they call.
using System;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Core.UI
{
    /// <summary>
    /// The text box inside a ToolStripTextBox hooks SystemEvents.UserPreferenceChanged and the framework does not unhook
    /// it when the item is disposed, so the static event keeps the form alive. This unhooks it when each text box item of
    /// a tool strip is disposed; where the runtime's text box has no such handler (Mono), it does nothing.
    /// </summary>
    public static class ToolStripTextBoxDisposeHelper
    {
        public static void CreateToolStripDisposeHelpers(ToolStrip toolStrip)
        {
            foreach (ToolStripItem item in toolStrip.Items)
            {
                var textBoxItem = item as ToolStripTextBox;
                if (textBoxItem != null)
                    textBoxItem.Disposed += OnTextBoxItemDisposed;
            }
        }

        private static void OnTextBoxItemDisposed(object sender, EventArgs e)
        {
            var textBox = ((ToolStripTextBox)sender).TextBox;
            var method = textBox.GetType().GetMethod("OnUserPreferenceChanged", BindingFlags.Instance | BindingFlags.NonPublic,
                null, new[] { typeof(object), typeof(UserPreferenceChangedEventArgs) }, null);
            if (method == null)
                return;
            SystemEvents.UserPreferenceChanged -= (UserPreferenceChangedEventHandler)Delegate.CreateDelegate(
                typeof(UserPreferenceChangedEventHandler), textBox, method);
        }
    }
}
