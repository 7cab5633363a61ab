/*
 * A refresh that takes three flags, a client-modified notice, and a message send with object data
 * that returns a bool.
 */
using System.Collections.Generic;
using Sketch.Interface;

namespace EldeRex.Sketch.Interfaces
{
    public interface ISketchWorkspaceViewListener
    {
        void RefreshCtrl(bool refreshOnlyCurrent, bool fromUndo, bool prevLossesAdded);
        void ClientModifiedSketch();
        bool SendMessage(MESSAGE_ID message, List<object> data);
    }
}
