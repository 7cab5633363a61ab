/*
 * Declares the identifiers for messages sent through the sketch UI, the delegate that handles
 * those message events and a bool callback that takes a name and a code. Also declares a contract
 * for objects that print at a set scale by attaching to and detaching from a PrintDocument's
 * events, with settings for the next print.
 */
using System.Drawing.Printing;

namespace Sketch.UI
{
    public enum DaddyMessage
    {
        /// <summary>
        /// Members take implicit values counting up from 0 in declaration order, so inserting or
        /// reordering one renumbers every later member wherever the numbers are stored or compared.
        /// </summary>
        RefreshLinList,
        AddNewSketch,
        Workspace_DeletbrimeRel,
        Workspace_RenambrimeRel,
        Workspace_UpdateToolbars,
        Workspace_UpdateWallBtn,
        Workspace_UpdateWindowMenu,
        Workspace_LoadImportedDocs,
        Workspace_LoadImportedRoofXML,
        Workspace_StructureSelectionChanged,
        Workspace_SplitScreen,
        Workspace_ExitSplitMode,
        Workspace_AddLineItem,
        Workspace_ModifyScopeItem,
        Workspace_GlobalEstChange,
        Workspace_GetStairRefWin,
        Workspace_ViewRefImage,
        Workspace_MouseDown,
        Workspace_SetBusy,
        Workspace_AnimationStarted,
        Daddy_UpdateCorrespond,
        Daddy_ProcessMessage,
        Daddy_GetSketchBounds,
        Daddy_PrintToScale
    };

    public delegate void DaddyMessageEventHandler(object sender, DaddyMessageEventArgs args);
    public interface IPrintToScaleEventHandler
    {
        void HookEvents(PrintDocument printDoc);
        void UnhookEvents(PrintDocument printDoc);
        double PrintScale { get; set; }
        bool SkipHardMarginsNextPrint { set; }
        string LevelName { set; }
        bool AllLevels { set; }
    }
    public delegate bool NameCodeCheckCallback(string name, string code);
}
