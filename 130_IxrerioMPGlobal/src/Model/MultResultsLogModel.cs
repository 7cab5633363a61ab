/*
 * Carries the data for a results log view: a title, a subtitle, task and result pairs, a log text
 * and a state object. TaskResult pairs one task label with its result text.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.Global.Model
{
    public class TaskResult
    {
        public TaskResult()
        {
        }

        public TaskResult(string task, string result)
        {
            Task = task;
            Result = result;
        }

        public string Task { get; set; }

        public string Result { get; set; }
    }

    public class MultResultsLogModel : Core.Sys.IModel
    {
        public MultResultsLogModel([NotNull]string title, [NotNull]string subTitle, [NotNull] IXm8State state)
        {
            Title = title;
            SubTitle = subTitle;
            State = state;
        }

        [NotNull]
        public string SubTitle { get; set; }

        [NotNull]
        public string Title { get; set; }

        /// <summary>
        /// The constructor does not assign Results or Log; callers set them after construction.
        /// </summary>
        [NotNull]
        public List<TaskResult> Results { get; set; }

        [NotNull]
        public string Log { get; set; }
        public IXm8State State { get; set; }

        public bool ShouldAllowConnection
        {
            get
            {
                // False when State is null; otherwise true only while the state reports ProjectMP
                // as not available.
                return State != null && !State.IsAvailable(Core.Interface.ITables.AvailableEnum.ProjectMP);
            }
        }
    }
}
