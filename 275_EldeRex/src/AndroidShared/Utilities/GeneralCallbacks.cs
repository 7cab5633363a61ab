/*
 * Collects callback contracts used across the Android screens: location listening interfaces, an
 * async task stage listener, and delegate types grouped by area such as login, search, speech,
 * printing, project management, sketch, properties, address and phone views, buttons, Wi-Fi bypass
 * checks, dates, data, downloads and item input. ProjectDownloadyReadyState names the outcomes
 * that a download readiness check can report.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Speech;
using Shared.CloudPrint;
using Shared.Models;
using Shared.RefSearch;
using Sketch.Busi;
using Sketch.UI.Logic;
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;
using Ixrerio.Interface.ITables;
using EldeRex.ProjectLists;
using Core.Sys;
using Shared.ItemSearch;

namespace EldeRex.AndroidShared.Utilities
{
    public interface ILocationProviderHelper
    {
        /// <summary>
        /// With no arguments, the check interval is 2000 ms, the fastest interval is 500 ms and
        /// numUpdates is 1.
        /// </summary>
        void StartListening(int checkIntervalMilliseconds = 2000, int fastestCheckIntervalMilliseconds = 500, int numUpdates = 1);

        void StopListening();
    }

    public interface ILocationUpdateListener
    {
        void OnLocationUpdate(Location location);
        /// <summary>
        /// Failures arrive as a message string rather than as an exception.
        /// </summary>
        void OnLocationUpdateFailed(string errorMessage);
    }

    /// <summary>
    /// Matches the pre-execute, post-execute and progress stages of an XactAsyncTask, and each
    /// callback receives the task.
    /// </summary>
    public interface VelroFenAsyncTaskListener
    {
        void OnPreExecute(XactAsyncTask task);
        void OnPostExecute(XactAsyncTask task);
        /// <summary>
        /// Progress values arrive as a Java.Lang.Object array, so listeners must cast each element
        /// to the type they expect.
        /// </summary>
        void OnProgressUpdate(XactAsyncTask task, Java.Lang.Object[] values);
    }

    //Login Callbacks
    public delegate void ShowLoginDelegate();
    public delegate void HideLoginDelegate();
    /// <summary>
    /// Receives the xactNetAddress string when the login succeeds.
    /// </summary>
    public delegate void LoginSuccessDelegate(string xactNetAddress);

    //Search Callbacks
    public delegate void HotSpotSelectedDelegate(HotSpot hs);

    //Speech Callbacks
    public delegate void SpeechReadyDelegate();
    public delegate void SpeechStartedDelegate();
    /// <summary>
    /// Carries the float rmsdB value, in the same form as Android speech recognition's level-change
    /// callback.
    /// </summary>
    public delegate void SpeechVolumeDelegate(float rmsdB);
    /// <summary>
    /// Errors arrive as a string rather than as a numeric code.
    /// </summary>
    public delegate void SpeechErrorDelegate(string error);
    public delegate void SpeechEndedDelegate();


    //Printer Callbacks
    public delegate void PrintJobFinishedDelegate(bool success, string statusMsg);
    public delegate void UpdatePrintersDelegate(CloudPrinters printers);
    public delegate void ShowPrinterProgressDelegate();
    public delegate void HidePrinterProgressDelegate();

    //Project Management
    public delegate void ProjectInfoDelegate(EstimateKeyPlus estKey);
    /// <summary>
    /// Like the other project management delegates here, it identifies the project by an
    /// EstimateKeyPlus.
    /// </summary>
    public delegate void ProjectDownloadDelegate(EstimateKeyPlus estKey);
    public delegate void ProjectUploadDelegate(EstimateKeyPlus estKey);
    public delegate void ProjectDeleteDelegate(EstimateKeyPlus estKey);

    //Sketch Interface
    public delegate void SetSketchTitleDelegate(string title);
    /// <summary>
    /// Passes the UIInfo together with the Base target object that the selection applies to.
    /// </summary>
    public delegate void ShowSketchSurfaceSelectionDelegate(UIInfo uiInfo, Base targetObject);
    public delegate void ShowSketchEditDelegate();
    public delegate void ShowSketchPropertiesDelegate();

    //Property callbacks
    public delegate void HandlePropertyChangeDelegate(Property prop);

    //AddressView callbacks
    public delegate void AddressSavedDelegate(AddressModel data);
    /// <summary>
    /// Removal carries no data, unlike the save callback, which receives an AddressModel.
    /// </summary>
    public delegate void AddressRemovedDelegate();

    //PhoneView callbacks
    public delegate void PhoneSavedDelegate(PhoneModel data);
    /// <summary>
    /// Removal carries no data, unlike the save callback, which receives a PhoneModel.
    /// </summary>
    public delegate void PhoneRemovedDelegate();

    //Button callbacks
    public delegate void ButtonClickedDelegate();
    /// <summary>
    /// Delete and edit identify their target by an integer view id, while PositionClickDelegate
    /// uses a position instead.
    /// </summary>
    public delegate void DeleteViewDelegate(int viewId);
    public delegate void EditViewDelegate(int viewId);
    public delegate void PositionClickDelegate(int pos);
    public delegate void CancelChangesDelegate();

	//When user taps to load project we'll have to check for wifi bypass for XableforwindowsandRestore. Note the
	//additional arg for view. There are two implementors for the delegates that require the view
	//Est summaries and claim info so only two checks for wifi by pass.
	public delegate void CheckWifiBypassExpandableListViewDelegate(BaseExpandableListItemView view, int action, EstimateKeyPlus estKey);
	/// <summary>
	/// Takes neither a view nor an action argument, only the estimate key.
	/// </summary>
	public delegate void CheckWifiBypassViewDelegate(EstimateKeyPlus estKey);

	//Date
	public delegate void RemoveDateDelegate(DateIdent type);
    /// <summary>
    /// Saving carries the DateIdent and the picked DateTime, whereas removal needs only the
    /// DateIdent.
    /// </summary>
    public delegate void SaveDateDelegate(DateIdent ident, DateTime date);
    public delegate void DateUpdateDelegate(DateTime pickedDate);
	/// <summary>
	/// Receives an XWDateTime rather than a plain DateTime.
	/// </summary>
	public delegate void EditDateDelegate(DateIdent ident, XWDateTime xwDate); //fires off onclick of Edit

    /// <summary>
    /// Returns a bool, and the implementer must assign the out msg string on every return path, as
    /// C# requires for out parameters.
    /// </summary>
    public delegate bool ValidateDateDelegate(DateIdent ident, DateTime date, out string msg);

    //Data callbacks
    public delegate string[] StringArrayDelegate();

    //Download Callbacks
    public delegate void DownloadProgressDelegate(int progress);
    /// <summary>
    /// ReadyToDownload is the last member, so the default zero value is ProjectAlreadyDownloaded
    /// rather than ready.
    /// </summary>
    public enum ProjectDownloadyReadyState { ProjectAlreadyDownloaded, ExceedsProjectCount, NoInternet, ByPassConditionExists, ReadyToDownload }

    //Project Name Input Callbacks
    public delegate bool ModifyItemDelegate(Ixrerio.Busi.Transfer.TransferItemDoc transferItem);
}
