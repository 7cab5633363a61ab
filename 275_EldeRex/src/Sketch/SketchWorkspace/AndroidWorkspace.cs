/*
 * Implements ISketchWorkspace for Android by relaying a few calls and discarding or answering the
 * rest with fixed values. Drawing messages and refresh or modification notices go to
 * WorkspaceView, which is assigned after construction and may be null; symbol insertion goes to
 * the WorkspaceController passed to the constructor. Other queries return false or null, and many
 * notifications have empty bodies. Events declared with empty add and remove accessors discard
 * their handlers, while field-like events keep theirs in compiler-generated delegates.
 */
using Newtonsoft.Json;
using Shared;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.UI.Logic;
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using EldeRex.Sketch.Interfaces;
using Java.Lang;
using Shared.Logging.AnalyticsLogging;

namespace EldeRex.Sketch.SketchWorkspace
{
    public class AndroidWorkspace : ISketchWorkspace
    {
        /// <summary>
        /// Read only by InsertSymbol.
        /// </summary>
        WorkspaceController _controller;

        /// <summary>
        /// Every forwarding member uses the null-conditional operator, so calls made before this is
        /// set are dropped; SendSketchMessage then returns false.
        /// </summary>
        public ISketchWorkspaceViewListener WorkspaceView {get; set;}

        public AndroidWorkspace(WorkspaceController controller)
        {
            _controller = controller;
        }
        #region properties
        /// <summary>
        /// These auto-properties only store what callers assign; setting them has no side effects
        /// here.
        /// </summary>
        public bool IsReadOnly { get; set; }
        public string NormalDockInfo { get; set; }
        public string AerialDockInfo { get; set; }
        public string[] RecentTemplates { get; set; }
        public bool Speech { get; set; }
        public bool SketchNeedsFocus { get; set; }
        public IStaircaseRefWin IStairRefWindow { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public Dictionary<MESSAGE_ID, object> SplitDropDownMenus { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public nint Handle { get { throw new NotImplementedException(); } }
        public string ValbenixItemsVersion { get { throw new NotImplementedException(); } }
        #endregion

        #region events
        /// <summary>
        /// Field-like events: subscribers are stored in compiler-generated delegates, and only code
        /// in this class could invoke them.
        /// </summary>
        public event Action<bool> ShowValbenixTabEvent;
        public event Action<bool> ShowImageTabEvent;
        public event Action<bool> ShowAerialSketchTabEvent;
        public event Action<string> ChangbrimeRelSubTabEvent;
        public event Action ExitValbenixItemsTabEvent;
        public event Action NotifyValbenixItemsOfPropertyChangeEvent;
        public event Action<IEnumerable<IValbenixItemsLineItem>, IEnumerable<IValbenixItemsLineItem>> NotifyValbenixItemsOfDisplayChangeEvent;
        public event Action NotifyValbenixItemsOfConflictResNeededEvent;
        public event Action<object, bool, int> NotifyValbenixItemsActionOfDisplayChangeEvent;
        public event Action<bool> NotifyValbenixItemsActionOfAnnotationChangeEvent;
        public event Action<bool> AddValbenixItemsIsValidEvent;
        public event Action NotifyValbenixItemsActionOfUndoEvent;
        public event Action<bool, bool> NotifyValbenixItemsActionOfCanUndoRedoEvent;
        public event Action<ValbenixItemsActionPaneTab, bool> NotifyValbenixItemsActionPaneTabSelectedEvent;
        public event Action NotifyValbenixItemsActionItemToggleEvent;
        public event Action<bool> NotifyValbenixItemsActionPaneProfileDefsTabActiveEvent;
        public event Action<string, string, int, bool> SetValbenixItemsStringWidthsAndIndentLevelEvent;
        public event Action<object> NotifyValbenixItemsUserSettingsOfChangeEvent;
        public event Action ValbenixItemsUserSettingsEvent;
        public event Action LaunchValbenixItemsUserSettingsEvent;
        /// <summary>
        /// Empty add and remove accessors store nothing, so subscribing has no effect and no
        /// handler attached through this event can ever run.
        /// </summary>
        public event Action LaunchTemplateGalleryEvent { add { } remove { } }
        public event Action ImageDropped { add { } remove { } }
        public event Action<bool, GroupingElementCollection, ISketchTransferItemDoc, List<ISketchTransferItemDoc>> AddLineItemEvent { add { } remove { } }
        public event Action<MESSAGE_ID> ShowSketchWindowEvent { add { } remove { } }
        public event Action GlobalEstChangeEvent { add { } remove { } }
        public event Action GetStairRefWinEvent { add { } remove { } }
        public event Action<PrintToScaleEventArgs> PrintToScaleEvent { add { } remove { } }
        public event Action<bool, bool> RefreshPhotos { add { } remove { } }
        /// <summary>
        /// The app has no print-to-scale, so there is no busy indicator to show.
        /// </summary>
        public void SetPrintToScaleBusyIndicator(bool busy) { }
        public event Action<List<object>, List<object>, SktID, string> UpdateImageInspectionDataEvent;
        public event Action<List<object>> NotifyImageInspectionOfFaceSelectionEvent;
        public event Action<int> NotifyImageInspectionOfFaceChangeEvent;
        public event Action<string> NotifyImageInspectionOfImageChangeEvent;
        public event Action<string, bool> NotifyImageInspectionImageViewedChangedEvent;
        public event Action<bool> NotifyEnterImageModeEvent;
        public event Action<List<object>> NotifyImageInspectionFaceUpdatedEvent;
        public event Action<int, int, string> NotifyImageInspectionFaceValbenixItemsActionUpdateEvent;
        public event Action SaveEstimateEvent { add { } remove { } }
        public event Action<bool> NotifyImageInspectionNextPrevElevationEvent;
        public event Action<int> SingleImageViewerEvent { add { } remove { } }
        public event Action<bool, double> NotifyImageAlignModeEvent;
        public event Action<bool> NotifyImageAllowResectionEvent;
        public event Action NotifyImageUndoImagePointEvent;
        public event Action<List<Tuple<long, double[]>>> NotifyImageSendModelPointsAndIDsToImageEvent;
        public event Action NotifyImageSendModelPointsAndIDsToSketchEvent;
        public event Action<bool> EnableValbenixTabEvent;
        public event Action<bool> SetBusyEstimateEvent { add { } remove { } }
        public event Action RefreshLinListEvent { add { } remove { } }
        public event Action WkspMouseDownEvent { add { } remove { } }
        public event Action<List<ValbenixItemsScript>> UpdateAvailableScriptsEvent;
        public event Action<ValbenixItemsScript> UpdateSelectedScriptEvent;
        public event Action<List<object>> MacroSmartlistEvent { add { } remove { } }
        public event Action<MESSAGE_ID> AerialImageDownloadEvent { add { } remove { } }
        public event Action RibbonStateBtnClickedEvent { add { } remove { } }
        public event Action ExitAerialSketchEvent { add { } remove { } }
        public event Action AnimationStartedEvent { add { } remove { } }

         event Action<List<object>, List<object>, List<string>, SktID, string> ISketchWorkspace.UpdateImageInspectionDataEvent
        {
            add
            {
                throw new NotImplementedException();
            }

            remove
            {
                throw new NotImplementedException();
            }
        }

        event Action<SktFaceID> ISketchWorkspace.NotifyImageInspectionOfFaceChangeEvent
        {
            add
            {
                throw new NotImplementedException();
            }

            remove
            {
                throw new NotImplementedException();
            }
        }

        event Action<SktFaceID, int, string> ISketchWorkspace.NotifyImageInspectionFaceValbenixItemsActionUpdateEvent
        {
            add
            {
                throw new NotImplementedException();
            }

            remove
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        public void AddLineItems(bool modify, List<ISketchTransferItemDoc> transferItems)
        {
            throw new NotImplementedException();
        }

        public void ChangeCameraView(MESSAGE_ID msg)
        {
            throw new NotImplementedException();
        }

        public void CleanUp()
        {
            throw new NotImplementedException();
        }

        public void ClientModifiedSketch()
        {
            // Passes the notice to the view when one is attached; otherwise nothing happens.
            WorkspaceView?.ClientModifiedSketch();
        }

        public bool DisplayViewProperties(nint parentWin, int viewID, bool hideRoofAnnotations)
        {
            // Reports that no properties view was shown; all arguments are ignored.
            return false;
        }

        public bool FlooringCutsDialogExport(List<object> matGroups)
        {
            throw new NotImplementedException();
        }

        public void FlooringCutsDialogImport(object matGroup)
        {
            throw new NotImplementedException();
        }
        public List<object> GetMessageData(MESSAGE_ID message)
        {
            throw new NotImplementedException();
        }

        public List<string> GetViewList()
        {
            throw new NotImplementedException();
        }

        public void GoToPlanView()
        {
            throw new NotImplementedException();
        }

        public void GroupFilterModified(List<int> grpIDs)
        {
            throw new NotImplementedException();
        }

        public void HandleKeyDown(object e)
        {
            throw new NotImplementedException();
        }

        public void ImageInspectionImageDblClick(int imageId)
        {
            throw new NotImplementedException();
        }

        public void ImageSelectionChanged(int imageId)
        {
            throw new NotImplementedException();
        }

        public void InsertAsReference(int imageId)
        {
            throw new NotImplementedException();
        }

        public void InsertAsUnderlay(int imageId)
        {
            throw new NotImplementedException();
        }

        public void InsertIcon(int symbolId)
        {
            throw new NotImplementedException();
        }

        public bool IsMessageAvailable(MESSAGE_ID message)
        {
            throw new NotImplementedException();
        }

        public bool IsMessageAvailable(MESSAGE_ID message, List<string> data)
        {
            // Every message reports as unavailable, whatever data is passed.
            return false;
        }

        public bool IsMessageOn(MESSAGE_ID message, List<object> data)
        {
            // Every message reports as off, whatever data is passed.
            return false;
        }

        public bool IsMessageValid(MESSAGE_ID message)
        {
            throw new NotImplementedException();
        }

        public void LoadStylus(bool doubleClick, ISketchTransferItemDoc item)
        {
            throw new NotImplementedException();
        }

        public void OnLeavbrimeRelTab()
        {
            throw new NotImplementedException();
        }

        public void OnMouseWheel(double mouseX, double mouseY, int delta)
        {
            throw new NotImplementedException();
        }

        public void RefreshCtrl(bool refreshOnlyCurrent, bool fromUndo, bool prevLossesAdded)
        {
            // Passes all three flags through unchanged to the attached view.
            WorkspaceView?.RefreshCtrl(refreshOnlyCurrent, fromUndo, prevLossesAdded);
        }

        public void RestartAnimation()
        {
            throw new NotImplementedException();
        }

        public void RibbonBarTabChanged(object id, Action<bool> completed)
        {
            throw new NotImplementedException();
        }

        public void ClearSelections()
        {
            throw new NotImplementedException();
        }

        public void SendMsg(MESSAGE_ID msg)
        {
            // Sends with null data and discards the result. For example, SendMsg before
            // WorkspaceView is set returns without effect.
            SendSketchMessage(msg, null);
        }

        public void SendScript(List<object> call)
        {
            
        }

        public bool SendSketchMessage(MESSAGE_ID msg, List<object> data)
        {
            // Returns the view's own result, or false when no view is attached.
            return WorkspaceView?.SendMessage(msg, data) ?? false;
        }

        /// <summary>
        /// This notification and those below it with empty bodies return immediately and change no
        /// state.
        /// </summary>
        public void UpdateDocTab(GroupingElement ele)
        {
            
        }

        public void UpdateLevelTab(GroupingElement ele)
        {
            
        }

        public void SaveSummaryListState(bool saveToState)
        {
            
        }

        public void GetMenu(MenuID id, int idOffset, out Core.Sys.XwMenu menu)
        {
            // Callers always receive a null menu from this implementation.
            menu = null;
        }

        public void ShowItemList(bool show)
        {
            
        }

        public void ShowCatalog(bool show)
        {
            
        }

        public void ShowProperties(bool show)
        {
            
        }

        public void ShowPhotos(bool show)
        {
            
        }

        public void ZoomToGroup(int id, string sketch, bool toExtents)
        {
            
        }

        public void RefreshItemList()
        {
            
        }

        public void Deactivated()
        {
            
        }

        public void CloseImageDisplay()
        {
            
        }

        public void DoorItemSelected(List<object> data, object items)
        {
            
        }

        public void DoorDropDownOpening(object items)
        {
            
        }

        public void CloseMacroBtnDropDown()
        {
            
        }

        public void ClosePopupWindow(bool leavbrimeRel)
        {
            throw new NotImplementedException();
        }

        public void InsertSymbol(int symbolId)
        {
            // Loads the stylus with the symbol id and the SKE_SYMBOL message converted to int,
            // passing 0 as the second argument.
            _controller.LoadStylusWithImage(symbolId, 0, (int)MESSAGE_ID.SKE_SYMBOL);
        }

        public void SetFocus()
        {
            throw new NotImplementedException();
        }

        public void ZoomToExtents()
        {
            throw new NotImplementedException();
        }

        public void UpdateFlooringCuts(List<object> data, bool runAlgorithm)
        {
            throw new NotImplementedException();
        }

        public void UpdateToolBarState(bool updateWindow = false, bool updateDoorway = false)
        {
            throw new NotImplementedException();
        }

        public void ShowMessageWindow(string message)
        {
            throw new NotImplementedException();
        }

        public void WindowItemSelected(List<object> data, object items)
        {
            throw new NotImplementedException();
        }

        public void WindowsDropDownOpening(object items)
        {
            throw new NotImplementedException();
        }

        public void UpdateAerialSketchToolBar()
        {
            throw new NotImplementedException();
        }

        public void SetScrollbarVisiblity(bool visible)
        {
            throw new NotImplementedException();
        }

        public void StopAnimation()
        {
            throw new NotImplementedException();
        }

        public void RefreshView()
        {
            throw new NotImplementedException();
        }

        public bool MoveLineItems(object dimSrc, object fromSketchGroup, object toSketchGroup)
        {
            throw new NotImplementedException();
        }

        public bool IsRecordingEvents()
        {
            // Reports that no event recording is in progress.
            return false;
        }

        public bool IsPlayingBack()
        {
            // Reports that no playback is in progress.
            return false;
        }
        #region Valbenix Items
        public IEnumerable<IValbenixItemsLineItem> GetValbenixItemsForSelectedSketchObjects()
        {
            throw new NotImplementedException();
        }

        public void SetPanePreState(bool isFullScreen)
        {
            throw new NotImplementedException();
        }

        public void SetSelectedScript(ValbenixItemsScript script)
        {
            throw new NotImplementedException();
        }

        public ScriptType GetActiveScriptType()
        {
            throw new NotImplementedException();
        }

        public string GetValbenixItemsScriptOnCurrDoc(int engineVer, ScriptType scriptType, out int scriptVer)
        {
            throw new NotImplementedException();
        }

        public string GetValbenixItemsProfileDefaultsOnCurrDoc(int engineVer, ScriptType scriptType, out int scriptVer)
        {
            throw new NotImplementedException();
        }

        public string GetValbenixItemUserDefaultsOnCurrDoc()
        {
            throw new NotImplementedException();
        }

        public void SetValbenixItemUserDefaultsOnCurrDoc(string userDefaults)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
