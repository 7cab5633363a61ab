using System;
using Core.Sys.Windows.Interface;

namespace Core.Sys.Windows.MVVM
{
    /// <summary>
    /// The IViewModel interface.
    /// </summary>
    public interface IViewModel<EventArgsType> : INotifyPropertyChangedHandler where EventArgsType : ViewModelBaseEventArgs
    {
        #region Events

        /// <summary>
        /// The display message.
        /// </summary>
        event Action<MessageType, string, MessageBoxInfo, MessageBoxAutoId> ShowMessage;

        /// <summary>
        /// The view model finished.
        /// </summary>
        event EventHandler<EventArgsType> ViewModelFinished;

        /// <summary>
        /// The <see cref="ShowSnackbar" /> event.
        /// </summary>
        event Action<string> ShowSnackbarEvent;

        /// <summary>
        /// The <see cref="ShowSnackbarWithAction" /> event.
        /// </summary>
        event Action<string, string, RelayCommandBase, object> ShowSnackbarWithActionEvent; 

        #endregion
        
        #region Methods

        /// <summary>
        /// The force finish.
        /// </summary>
        /// <param name="args">
        /// The arguments.
        /// </param>
        void ForceFinish(EventArgsType args);

        #endregion
    }
}
