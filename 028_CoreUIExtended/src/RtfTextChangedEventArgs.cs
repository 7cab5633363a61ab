/*
 * Carries an editor's changed text in rich-text and plain forms, either possibly null, to handlers
 * of the delegate declared below.
 */
using System;
using Core.Sys;

namespace Core.UI.Extended
{
    public class RtfTextChangedEventArgs: EventArgs
    {
        [CanBeNull]
        public string RtfText { get; set; }
        [CanBeNull]
        public string PlainText { get; set; }
    }

    /// <summary>
    /// Handles RtfEditorControl.TextChanged.
    /// </summary>
    public delegate void RtfTextChangedEventHandler(object sender, RtfTextChangedEventArgs e);
}
