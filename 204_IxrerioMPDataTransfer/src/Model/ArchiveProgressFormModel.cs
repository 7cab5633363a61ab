using System;
using System.Windows;
using System.Timers;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class ArchiveProgressFormModel : IModel, IDisposable
    {
        // 43069100757: 
        // Alt+Menu->File->Archive Project dialog
        //   Unsupported UI enhancement: line 3 is too long (>260 characters)
        //   It should be 260 (for consitency with other places) characters not 250.
        internal const int MaxPathLength = 260;
        /// <summary>
        /// Timer interval in milliseconds, as System.Timers.Timer expects.
        /// </summary>
        internal const int TimerInterval = 100;

        // Implentation code below -----------------------------------------------------

        #region Properties
        [NotNull]
        internal string CurrentObj { get; set; }
        [NotNull]
        internal string Action { get; set; }
        [NotNull]
        internal string ObjectType { get; set; }
        [NotNull]
        internal string SourcePath { get; set; }
        [NotNull]
        internal string DestPath { get; set; }
        [NotNull]
        internal string WindowTitle { get; set; }
        [NotNull]
        internal string SourceText { get; set; }
        [NotNull]
        internal string DestText { get; set; }        
        [NotNull]
        internal string ActionText { get; set; }
        [CanBeNull]
        internal Timer Timer { get; set; }
        #endregion

        #region Required For Caluclations.
        //here we use this to determine what style calculation to use.

        public enum CalcTypeEnum
        {
            /// <summary>
            /// Chooses which of the counters (N, Numer, Denom) drives the progress bar; feedback
            /// collection uses UseNMOnly with N against MaximumValue.
            /// </summary>
            UseNMOnly,
            UseNumDemonOnly,
            UseBoth,
        }

        internal CalcTypeEnum CalcType { get; set; }

        //when the form is shown this is the expected start
        internal double Denom { get; set; }

        //required to show the correct progress across the progress bar
        //the number of items in the list and the current list number
        internal double MaximumValue { get; set; }
        internal int Numer { get; set; }
        internal int N { get; set; }

        //THIS FLAG IS IMPORTANT.
        //IF THIS IS SET -
        //BE SURE TO USE ->  IF (!ArchiveProgressForm.IsFormLoaded) before including 
        //                   messageboxes or it will error.
        internal bool Abort { get; set; }
        #endregion

        #region Progress Bar
        internal System.Windows.Visibility AbortButtonVisibility { get; set; }
        internal double ProgressBarValue { get; set; }
        #endregion
        /// <summary>
        /// Only the paths, labels and calculation type are set here; the display texts, title and
        /// timer are left for the presenter to fill.
        /// </summary>
        public ArchiveProgressFormModel(
            [NotNull] string action,
            [NotNull] string objectType, 
            [NotNull] string sourcePath, 
            [NotNull] string destPath,
            CalcTypeEnum calcType)
        {
            Action = action;
            ObjectType = objectType;
            SourcePath = sourcePath;
            DestPath = destPath;
            CalcType = calcType;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the timer is released; it may still be null if it was never started.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing) 
            { 
                if (Timer != null) 
                    Timer.Dispose();
            }
            
        }
    }


}
