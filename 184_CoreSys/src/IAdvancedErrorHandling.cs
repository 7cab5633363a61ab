namespace Core.Sys
{
    using System;

    /// <summary>
    /// Reports the progress of long running actions.
    /// </summary>
    public interface IDynamicProgress
    {
        /// <summary>
        /// Progress is a stack: each Push starts a nested bar that a matching Pop must close.
        /// </summary>
        int CurrentIndex { get; }

        /// <summary>
        /// Start a new progress bar 
        /// </summary>
        /// <param name="action">Title of the action that is being undertaken</param>
        /// <param name="maximum">The totoal number of steps that this action will require</param>
        /// <param name="allowCancel">Whether we should wait our turn or just cancel</param>
        void Push(string action, int maximum, AllowCancelEnum allowCancel);

        /// <summary>
        /// The text currently being procssed
        /// </summary>
        string Item { set; }

        /// <summary>
        /// The numberic value that we have already done
        /// </summary>
        int Value { set; }

        /// <summary>
        /// Unwind state to previous and clean up memory if possible
        /// </summary>
        bool Pop();

        /// <summary>
        /// Indicates that a user has cancelled the current action
        /// </summary>
        bool Cancelled { get; }
    }

    /// <summary>
    /// A cancelable IDynamicProgress.
    /// </summary>   
    public interface IDynamicProgressWithCancel : IDynamicProgress
    {
        /// <summary>
        /// Raised when the user cancels, as an alternative to polling Cancelled.
        /// </summary>
        event Action OnCancelled;
    }
}
