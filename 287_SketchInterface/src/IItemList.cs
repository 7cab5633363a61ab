/*
 * Declares a list control that can be shown, hidden, refreshed and told to save its state, plus
 * ILinList, which binds the list to a group id.
 */
using System;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
    public interface IItemList
    {
        event EventHandler<ListItemEventArgs> ModifyLinItem;
        long ControlHandle { get; }
        void Hide();
        void Show();
        void RefreshData();
        void SaveState(bool saveToState);
        /// <summary>
        /// InvokeRequired and Invoke follow the Windows Forms pattern for running a delegate on the
        /// control's own thread.
        /// </summary>
        bool InvokeRequired { get; }
        object Invoke(Delegate method);
    }

    public interface ILinList : IItemList
    {
        int GrpID { get; set; }
        void SetInsertionPositionBottom();
    }
}
