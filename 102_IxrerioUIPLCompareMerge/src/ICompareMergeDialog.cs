using System;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.UI.PLCompareMerge
{
    public interface ICompareMergeDialog
    {
        /// <summary>
        ///  Advances the dialog box to the next subtask, notifies workers of new subtask.
        /// </summary>
        /// <param name="task"> The subtask to start</param>
        /// <returns>Success of advancing dialog box.</returns>
        bool AdvanceToSubtask(CompareMergeDialog.Tasks task);

        /// <summary>
        /// Notifies workers to automatically merge a specified task.
        /// </summary>
        /// <param name="task">The subtask to merge</param>
        /// <returns>Success of merging task</returns>
        bool AutoMergeTask(CompareMergeDialog.Tasks task);

        /// <summary>
        /// Aborts the merge.
        /// </summary>
        void Abort();

        /// <summary>
        /// Shows or hides the dialog's print button; PrintButtonClicked reports presses of it.
        /// </summary>
        void SetPrintButtonVisible(bool visible);

        event EventHandler PrintButtonClicked;
    }
}
