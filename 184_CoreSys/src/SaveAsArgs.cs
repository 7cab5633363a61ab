/*
 * Save-as dialog settings together with the chosen file name and an optional stream. The
 * constructor sets empty strings, turns path checking and the overwrite prompt on, and sets no
 * stream. Dispose sets FileStream to null only once. The Disposed flag makes later calls skip that
 * step.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Core.Sys
{
    public class SaveAsArgs : BaseFileDialogArgs, IDisposable
    {
        public SaveAsArgs()
        {
            FileName = string.Empty;
            DefaultExt = string.Empty;
            CheckPathExists = true;
            OverwritePrompt = true;
            Filter = string.Empty;
            ReturnStream = false;
            FileStream = null;
        }

        [NotNull]
        public string FileName { get; set; }

        public bool OverwritePrompt { get; set; }
        public bool ReturnStream { get; set; }

        [CanBeNull]
        public Stream FileStream { get; set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!Disposed && disposing)
            {
                FileStream = null;
            }
            Disposed = true;
        }

        protected bool Disposed { get; private set; }
    }
}
