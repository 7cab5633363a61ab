/*
 * A disposable control that lists items by class and filter, and reports selection and reset
 * through events.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    public interface IFineTuneFeature : IDisposable
    {
        /// <summary>
        /// The dictionary is passed by ref, so an implementation may replace the caller's instance,
        /// not only edit its entries.
        /// </summary>
        void SetFilter(int cls, ref Dictionary<string, string> filter);

        // Public properties

        long ControlHandle { get; }
        /// <summary>
        /// Write-only; the interface gives no way to read visibility back.
        /// </summary>
        bool ControlVisible { set; }
        int SkClass { get; set; }

        bool ControlEnabled { get; set; }

        void ResizeControl(int width, int height);

        bool IsItemSelected { get; }
        ISketchTransferItemDoc SelectedItem { get; }

        // Events

        event ItemClickedEventHandler SkItemSelected;
        event EventHandler ItemsReset;
    }
}
