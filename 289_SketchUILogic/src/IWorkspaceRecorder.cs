/*
 * Declares a workspace controller contract that adds recording and playback: recordings start from
 * an existing controller, end or unload back into a concrete WorkspaceController, and play with
 * pause, speed and single-step controls.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.IO;
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.UI.Logic;
using Sketch.Sys;

namespace Sketch.UI.Logic {
    public interface IWorkspaceRecorder : IWorkspaceController {

        bool Recording();
        /// <summary>
        /// Takes the dialog result and a stream to save into, and returns a concrete controller
        /// rather than the interface.
        /// </summary>
        WorkspaceController EndRecodring(bool dlgRes, Stream saveStr);
        void RageLoad(string rageFile);
        void RecordInit(IWorkspaceController wc, Size wkspSize);
        void WorkspaceControllerInit(IWorkspaceController wc);
        WorkspaceController RageUnload();
        void RagePlay(object info);
        void PlayRecording(object info);
        void SetDpiAndViewport(object rageCore);
        void RagePlayPause();
        void RageSpeedControl(IList<object> data);
        void RageStep();
    }
}
