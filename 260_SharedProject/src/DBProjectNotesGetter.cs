/*
 * Looks up the estimate record for the stored key and returns its notes as an already completed
 * task. A missing record yields null, and the fallback getter tests for that null.
 */
using System.Threading.Tasks;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Project
{
    public class DBProjectNotesGetter : IProjectNotesGetter
    {
        private IXm8EstimateOperations _xm8Operations;
        private EstimatePrimaryKey _estKey;

        public DBProjectNotesGetter(IXm8EstimateOperations xm8Operations, EstimatePrimaryKey estKey)
        {
            _xm8Operations = xm8Operations;
            _estKey = estKey;
        }

        public Task<string> GetProjectNotes()
        {
            TaskCompletionSource<string> taskCompletionSource = new TaskCompletionSource<string>();

            // The lookup runs on the caller's thread, so the work is done before the task is
            // returned.
            if (_xm8Operations.GetEstimateRecordEx(_estKey, out EstimateRecordEx estimateRecordEx))
            {
                taskCompletionSource.SetResult(estimateRecordEx.Notes);
            }
            else
            {
                taskCompletionSource.SetResult(null);
            }

            return taskCompletionSource.Task;
        }
    }
}
