/*
 * Declares what a sketch workspace exposes to its host. It raises many events to hand work
 * outward: adding line items, showing windows, busy and save requests, tab visibility, and
 * image-inspection and Valbenix item updates. It also offers methods and properties that the host
 * calls to drive it. Commands travel as MESSAGE_ID values: SendMsg and SendSketchMessage push them
 * in, while IsMessageAvailable, IsMessageValid, IsMessageOn and GetMessageData query a command's
 * state. As with any C# event, a handler only hears raises that happen while it is subscribed.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

using nint = global::System.IntPtr;

namespace Sketch.Interface
{

	public interface ISketchWorkspace
	{
		/// <summary>
		/// Handlers receive a flag, the grouping collection, one transfer item and a list of
		/// transfer items; AddLineItems takes the same flag-and-list pair in the other direction.
		/// </summary>
		event Action<bool, GroupingElementCollection, ISketchTransferItemDoc, List<ISketchTransferItemDoc>> AddLineItemEvent;
		event Action<MESSAGE_ID> ShowSketchWindowEvent;
		event Action GlobalEstChangeEvent;
		event Action GetStairRefWinEvent;
		event Action<int> SingleImageViewerEvent;
		event Action<bool> SetBusyEstimateEvent;
		event Action SaveEstimateEvent;
		event Action RefreshLinListEvent;
		event Action WkspMouseDownEvent;
		event Action<List<object>> MacroSmartlistEvent;
		event Action AnimationStartedEvent;
		event Action<MESSAGE_ID> AerialImageDownloadEvent;
		event Action RibbonStateBtnClickedEvent;
		event Action ExitAerialSketchEvent;
		event Action LaunchTemplateGalleryEvent;
		event Action ImageDropped;
		/// <summary>
		/// A query method placed among the events; NotifyValbenixItemsOfDisplayChangeEvent below
		/// carries two sequences of the same line-item type.
		/// </summary>
		IEnumerable<IValbenixItemsLineItem> GetValbenixItemsForSelectedSketchObjects();
		event Action<bool> ShowValbenixTabEvent;
		event Action<bool> EnableValbenixTabEvent;
		event Action<List<ValbenixItemsScript>> UpdateAvailableScriptsEvent;
		event Action<ValbenixItemsScript> UpdateSelectedScriptEvent;
		event Action<bool> ShowImageTabEvent;
		event Action<bool> ShowAerialSketchTabEvent;
		event Action<string> ChangbrimeRelSubTabEvent;
		event Action ExitValbenixItemsTabEvent;
		event Action NotifyValbenixItemsOfPropertyChangeEvent;
		event Action<IEnumerable<IValbenixItemsLineItem>, IEnumerable<IValbenixItemsLineItem>> NotifyValbenixItemsOfDisplayChangeEvent;
		event Action NotifyValbenixItemsOfConflictResNeededEvent;
		event Action<object, bool, int> NotifyValbenixItemsActionOfDisplayChangeEvent;
		event Action<bool> NotifyValbenixItemsActionOfAnnotationChangeEvent;
		event Action<bool> AddValbenixItemsIsValidEvent;
		event Action NotifyValbenixItemsActionOfUndoEvent;
		event Action<bool, bool> NotifyValbenixItemsActionOfCanUndoRedoEvent;
		event Action<ValbenixItemsActionPaneTab, bool> NotifyValbenixItemsActionPaneTabSelectedEvent;
		event Action NotifyValbenixItemsActionItemToggleEvent;
		event Action<bool> NotifyValbenixItemsActionPaneProfileDefsTabActiveEvent;
		event Action<string, string, int, bool> SetValbenixItemsStringWidthsAndIndentLevelEvent;
		event Action<object> NotifyValbenixItemsUserSettingsOfChangeEvent;
		event Action ValbenixItemsUserSettingsEvent;
		event Action LaunchValbenixItemsUserSettingsEvent;
		event Action<List<object>, List<object>, List<string>, SktID, string> UpdateImageInspectionDataEvent;
		event Action<List<object>> NotifyImageInspectionOfFaceSelectionEvent;
		event Action<SktFaceID> NotifyImageInspectionOfFaceChangeEvent;
		event Action<string> NotifyImageInspectionOfImageChangeEvent;
		event Action<bool> NotifyImageInspectionNextPrevElevationEvent;
		event Action<string, bool> NotifyImageInspectionImageViewedChangedEvent;
		event Action<bool> NotifyEnterImageModeEvent;
		event Action<bool, double> NotifyImageAlignModeEvent;
		event Action<bool> NotifyImageAllowResectionEvent;
		event Action NotifyImageUndoImagePointEvent;
		/// <summary>
		/// Each tuple pairs a long with a double array; the type does not fix the array's length,
		/// so handlers must check it before indexing.
		/// </summary>
		event Action<List<Tuple<long, double[]>>> NotifyImageSendModelPointsAndIDsToImageEvent;
		event Action NotifyImageSendModelPointsAndIDsToSketchEvent;
		event Action<List<object>> NotifyImageInspectionFaceUpdatedEvent;
		event Action<SktFaceID, int, string> NotifyImageInspectionFaceValbenixItemsActionUpdateEvent;
		nint Handle { get; }
        string ValbenixItemsVersion { get; }
		bool IsReadOnly { get; set; }
		string NormalDockInfo { get; set; }

		string AerialDockInfo { get; set; }

		string[] RecentTemplates { get; set; }

		bool Speech { get; set; }

		/// <summary>
		/// Set-only, so callers can ask for focus but cannot read the current request back.
		/// </summary>
		bool SketchNeedsFocus { set; }

		/// <summary>
		/// The stored window is IDisposable, so code that replaces or clears this property has to
		/// settle who disposes the previous instance.
		/// </summary>
		IStaircaseRefWin IStairRefWindow { get; set; }

		/// <summary>
		/// Keyed by MESSAGE_ID, so each command holds at most one menu object, and reading an
		/// absent key through the indexer throws KeyNotFoundException.
		/// </summary>
		Dictionary<MESSAGE_ID, object> SplitDropDownMenus { get; set; }

		void SendMsg(MESSAGE_ID msg);

		void SendScript(List<object> call);

		void SetFocus();

		void UpdateDocTab(GroupingElement ele);

		void UpdateLevelTab(GroupingElement ele);

		void ZoomToGroup(int id, string sketch, bool toExtents);

		void ZoomToExtents();

		void RefreshCtrl(bool refreshOnlyCurrent, bool fromUndo, bool prevLossesAdded);

		void RefreshItemList();

		void Deactivated();

		bool DisplayViewProperties(nint parentWin, int viewID, bool fromPrintReport);

		void CloseImageDisplay();

		void ClientModifiedSketch();

		void GroupFilterModified(List<int> grpIDs);

		void UpdateFlooringCuts(List<object> data, bool runAlgorithm);

		void ClosePopupWindow(bool leavbrimeRel);
		void AddLineItems(bool modify, List<ISketchTransferItemDoc> transferItems);

		void LoadStylus(bool doubleClick, ISketchTransferItemDoc item);

		bool SendSketchMessage(MESSAGE_ID msg, List<object> data);

		void InsertAsUnderlay(int imageId);

		void InsertAsReference(int imageId);

		void InsertSymbol(int symbolId);

		void InsertIcon(int symbolId);

		void ImageSelectionChanged(int imageId);

		void ImageInspectionImageDblClick(int imageId);
		void CleanUp();

		/// <summary>
		/// The result arrives through the Action&lt;bool&gt; callback rather than a return value,
		/// so callers cannot assume the tab change is finished when the call returns.
		/// </summary>
		void RibbonBarTabChanged(object id, Action<bool> completed);

		void ClearSelections();

		/// <summary>
		/// Both flags default to false, so a bare UpdateToolBarState() asks for neither the window
		/// nor the doorway update.
		/// </summary>
		void UpdateToolBarState(bool updateWindow = false, bool updateDoorway = false);

		List<object> GetMessageData(MESSAGE_ID message);

		void GoToPlanView();

		bool IsMessageAvailable(MESSAGE_ID message);
		/// <summary>
		/// Same name as the overload above, with string data added; IsMessageOn below takes object
		/// data instead, so the two checks are not interchangeable.
		/// </summary>
		bool IsMessageAvailable(MESSAGE_ID message, List<string> data);
		bool IsMessageValid(MESSAGE_ID message);

		bool IsMessageOn(MESSAGE_ID message, List<object> data);

		void HandleKeyDown(object e);

		List<string> GetViewList();

		void OnLeavbrimeRelTab();

		void OnMouseWheel(double mouseX, double mouseY, int delta);

		void ShowMessageWindow(string message);

		void RefreshView();

		void SetPanePreState(bool isFullScreen);

		void WindowItemSelected(List<object> data, object items);

		void DoorItemSelected(List<object> data, object items);

		void WindowsDropDownOpening(object items);

		void DoorDropDownOpening(object items);

		void UpdateAerialSketchToolBar();

		void CloseMacroBtnDropDown();

		void SetScrollbarVisiblity(bool visible);

		void FlooringCutsDialogImport(object matGroup);

		bool FlooringCutsDialogExport(List<object> matGroups);

		void ChangeCameraView(MESSAGE_ID msg);

		void StopAnimation();

		void RestartAnimation();

		bool MoveLineItems(object dimSrc, object fromSketchGroup, object toSketchGroup);

		bool IsRecordingEvents();

		bool IsPlayingBack();

		void SetSelectedScript(ValbenixItemsScript script);

		ScriptType GetActiveScriptType();

		/// <summary>
		/// Takes the engine version and script type and returns the script text, reporting the
		/// found script's version through scriptVer; the profile-defaults method below follows the
		/// same pattern.
		/// </summary>
		string GetValbenixItemsScriptOnCurrDoc(int engineVer, ScriptType scriptType, out int scriptVer);
		string GetValbenixItemsProfileDefaultsOnCurrDoc(int engineVer, ScriptType scriptType, out int scriptVer);
		/// <summary>
		/// The getter and the setter below exchange the user defaults as one string for the current
		/// document.
		/// </summary>
		string GetValbenixItemUserDefaultsOnCurrDoc();
		void SetValbenixItemUserDefaultsOnCurrDoc(string userDefaults);

		// Named by Ixrerio.MP.EWD's SketchPresenter and declared by Sketch.UI's workspace (Daddy); no version of this
		// interface held them.
		event Action<PrintToScaleEventArgs> PrintToScaleEvent;
		event Action<bool, bool> RefreshPhotos;
		/// <summary>
		/// Lets the host drive a busy indicator around work started from PrintToScaleEvent.
		/// </summary>
		void SetPrintToScaleBusyIndicator(bool busy);
	}
}
