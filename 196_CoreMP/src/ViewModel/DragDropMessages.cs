/*
 * Event argument types for drag and drop messages. Two of them carry a bool callback through which
 * the handler answers, and the first of these also flags whether the drag began in the same view.
 * The third carries the dropped data object.
 */
using System;
using Core.Sys;
using Core.Sys.MVVM;
using System.Windows;

namespace Core.MP.ViewModel
{
    public class IfDropIsPossibleEventArgs : EventArgs
    {
        public IfDropIsPossibleEventArgs( Action<bool> callback, bool dragStaedByMyself )
        {
            Callback = callback;
            DragStartedByMyself = dragStaedByMyself;
        }
        public Action<bool> Callback { get; set; }

        public bool DragStartedByMyself { get; set; }
    }
    
    public class SetPayloadEventArgs : EventArgs
    {
        public SetPayloadEventArgs( Action<bool> callback )
        {
            Callback = callback;
        }
        public Action<bool> Callback { get; set; }
    }
    
    public class DoDropFilesEventArgs : EventArgs
    {
        public DoDropFilesEventArgs( DataObject data ) { Data = data; }

        public DataObject Data { get; set; }
    }
}
