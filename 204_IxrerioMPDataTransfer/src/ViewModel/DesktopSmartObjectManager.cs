/*
 * Connects the smart-object manager base to a desktop user interface. The constructor assigns
 * private handlers to the base's callback slots, and each handler forwards the request to one of
 * the public events, which a view subscribes to. Most handlers go through SysFunc.RunFunc or
 * SysAction.RunAction, passing the event, its arguments and a final value of the result type.
 * Archive progress callbacks share the base's _prog with ProgressBegin and ProgressEnd, which may
 * open a progress window through the transfer delegates and later close only a window they opened.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
  /// <summary>
  /// Each base callback resolves here, either to a fixed answer or to one of the events below.
  /// </summary>
  public class DesktopSmartObjectManager : SmartObjectManagerBusi
  {
    #region Private members

    /// <summary>
    /// May be null; the constructor, ProgressBegin and ProgressEnd check for that before reading
    /// SOResults or DynamicProgressDelegates.
    /// </summary>
    private readonly XfrDelegates _xfrDelegates;
    /// <summary>
    /// Set only when ProgressBegin opened _prog itself; ProgressEnd closes only a progress window
    /// marked by this flag.
    /// </summary>
    private bool _iCreatedProg;

    #endregion

    #region Public events

    public event OutFunc<XfrData, ConflictSameActionForEnum, XfrConfirmFlag> ShowXfrConfirm;

    public event Func<XfrData, RenameActionEnum> ShowXfrRename;

    public event Func<string, bool, ApplicationData.BoolEnum> AskYesNoQuestion;

    public event Action<string> ShowInfo;

    public event Action<string> ShowWarning;

    public event Func<string, ButtonEnum, int, ResultEnum> ShowMessageBoxEvent;

    public event Func<IXm8State, XfrDelegates, string, ApplicationData.BoolEnum> ShowProfileManager;

    public event OutFunc<IXm8State, string, bool> DoPCAModifyLogin;

    /// <summary>
    /// The Action argument is the MILUpdateComplete delegate as it stands when ProcessMilUpdates
    /// runs, so handlers added to that event afterwards are not included.
    /// </summary>
    public event Func<IEnumerable<SmartObject>, IXm8State, XfrDelegates, Action, bool> BeginMilUpdate;

    public event Action CommitProfileVersionChanges;

    public event Action<string, string> ShowInfoFormEvent;

    public event Func<UpdateWaitFormPresenter, bool> ShowUpdateWaitForm;

    public event Action<XfrProfilePresenter> ShowXfrProfileView;

    public event Action MILUpdateComplete;

    #endregion

    #region Constructors

    /// <summary>
    /// xfrDelegates may be null, in which case the base receives null results.
    /// </summary>
    public DesktopSmartObjectManager([NotNull]IXm8State xm8State, IDynamicProgress prog, XfrDelegates xfrDelegates)
      : base(xm8State, prog, xfrDelegates == null ? null : xfrDelegates.SOResults)
    {
      _xfrDelegates = xfrDelegates;

      // Every handler is bound before the constructor returns, so the base never sees these slots
      // unset once construction finishes.
      ArchiveProgressAborted      = SmartObjectManager_ArchiveProgressAborted;
      ArchiveProgressComplete     = SmartObjectManager_ArchiveProgressComplete;
      ArchiveProgressInit         = SmartObjectManager_ArchiveProgressInit;
      ArchiveProgressUpdate       = SmartObjectManager_ArchiveProgressUpdate;
      ConfirmMergeOperation       = SmartObjectManager_ConfirmMergeOperation;
      ShowMessageBox              = SmartObjectManager_MessageBox;
      ReportError                 = SmartObjectManager_ReportError;
      RequestDisk                 = SmartObjectManager_RequestDisk;
      YesNoQuestion               = SmartObjectManager_YesNoQuestion;
      WarningMessage              = SmartObjectManager_WarningMessage;
      InfoMessage                 = ShowInfoMessage;
      LaunchProfileVersionManager = SmartObjectManager_LaunchProfileVersionManager;
      ApplicationDoEvents         = SmartObjectManager_ApplicationDoEvents;
      ShowInfoForm                = SmartObjectManager_ShowInfoForm;
      UpdateWaitFormListIsEmpty   = SmartObjectManager_UpdateWaitFormListIsEmpty;
      ProfileVersionManagerCommitChanges = SmartObjectManager_ProfileVersionManagerCommitChanges;
      XfrSelectDoBackupSend       = SmartObjectManager_XfrSelectDoBackupSend;
      ProcessMilUpdates           = SmartObjectManager_ProcessMilUpdates;
      PCAModifyLogin              = SmartObjectManager_PCAModifyLogin;

      XfrConfirm = SmartObjectManager_XfrConfirm;
      XfrRename = SmartObjectManager_XfrRename;
      XfrProfileEvent = XfrEngine_XfrProfileEvent;
    }

    #endregion

    private ApplicationData.BoolEnum SmartObjectManager_LaunchProfileVersionManager(string spversion)
    {
      return SysFunc.RunFunc(ShowProfileManager, _xm8State, _xfrDelegates, spversion, ApplicationData.BoolEnum.Unknown);
    }


    /// <summary>
    /// Intentionally does nothing; the desktop view does not need a message pump here.
    /// </summary>
    private static void SmartObjectManager_ApplicationDoEvents()
    {
    }

    /// <summary>
    /// Without a progress object, this always answers false and never reports an abort.
    /// </summary>
    private bool SmartObjectManager_ArchiveProgressAborted(Object sender, ArchiveProgressArgs e)
    {
      return _prog != null && _prog.Cancelled;
    }

    /// <summary>
    /// Ending may also close a progress window this class opened; see ProgressEnd.
    /// </summary>
    private bool SmartObjectManager_ArchiveProgressComplete(Object sender, ArchiveProgressArgs e)
    {
      ProgressEnd();
      return true;
    }

    private bool SmartObjectManager_ArchiveProgressInit(Object sender, [NotNull]ArchiveProgressArgs e)
    {
      // Cancel is always allowed for archive progress, with e.Action as the caption and e.Total as
      // the maximum.
      ProgressBegin(e.Action, e.Total, AllowCancelEnum.Yes);
      return true;
    }

    private bool SmartObjectManager_ArchiveProgressUpdate(Object sender, ArchiveProgressArgs e)
    {
        // Null arguments are ignored, but the handler still returns true.
        if (e != null)
        {
            ProgressHelpers.SetValue(_prog, e.CurrentIter);
            ProgressHelpers.CurrentItem(_prog, e.CurrentName);
        }
      return true;
    }

    /// <summary>
    /// Merge conflicts are always answered with Overwrite, without asking the user.
    /// </summary>
    private static XfrConfirmFlag SmartObjectManager_ConfirmMergeOperation(Object sender, ConfirmMergeEventArgs e)
    {
      return XfrConfirmFlag.Overwrite;
    }

    private ResultEnum SmartObjectManager_MessageBox(Object sender, string msg, ButtonEnum buttons, ResultEnum resultifsilent, int defaultbutton)
    {
      // sender and resultifsilent are not passed on; the subscriber receives the message, the
      // buttons and the default button index.
      return SysFunc.RunFunc(ShowMessageBoxEvent, msg, buttons, defaultbutton, ResultEnum.NA);
    }

    private bool SmartObjectManager_PCAModifyLogin(IXm8State xm8state, out string reason)
    {
      return SysFunc.RunFunc(DoPCAModifyLogin, xm8state, out reason, null, false);
    }

    private bool SmartObjectManager_ProcessMilUpdates(List<SmartObject> milSmartObjects)
    {
      // A null or empty list counts as success, and BeginMilUpdate is not raised.
      if (milSmartObjects == null || milSmartObjects.Count == 0)
        return true;

      return SysFunc.RunFunc(BeginMilUpdate, milSmartObjects, _xm8State, _xfrDelegates, MILUpdateComplete, false);
    }

    private void SmartObjectManager_ProfileVersionManagerCommitChanges()
    {
      SysAction.RunAction(CommitProfileVersionChanges);
    }

    private void SmartObjectManager_ReportError(Object sender, ErrorEventArgs e)
    {
        // Errors reach the user through ShowInfo rather than ShowWarning.
        if (e != null)
        {
            SysAction.RunAction(ShowInfo, e.Message);
        }
    }

    /// <summary>
    /// Disk requests are always declined.
    /// </summary>
    private static bool SmartObjectManager_RequestDisk(Object sender, RequestDiskEventArgs e)
    {
      return false;
    }

    private void SmartObjectManager_ShowInfoForm(string title, string text)
    {
      SysAction.RunAction(ShowInfoFormEvent, title, text);
    }

    private void ShowInfoMessage(string message)
    {
      SysAction.RunAction(ShowInfo, message);
    }

    private bool SmartObjectManager_UpdateWaitFormListIsEmpty()
    {
      // Each call builds a new presenter from _xm8State. When its list is empty, this returns
      // false without raising ShowUpdateWaitForm. Otherwise it returns the subscriber's result.
      var presenter = new UpdateWaitFormPresenter(new UpdateWaitFormModel(_xm8State));
      return !presenter.ListIsEmpty() && SysFunc.RunFunc(ShowUpdateWaitForm, presenter, false);      
    }

    private void SmartObjectManager_WarningMessage(string message)
    {
      SysAction.RunAction(ShowWarning, message);
    }

    private XfrConfirmFlag SmartObjectManager_XfrConfirm(XfrData xfrdata, out ConflictSameActionForEnum sameactionfor)
    {
      // ThisItemOnly and Skip are passed alongside the event for the out value and the result.
      return SysFunc.RunFunc(ShowXfrConfirm, xfrdata, out sameactionfor, ConflictSameActionForEnum.ThisItemOnly, XfrConfirmFlag.Skip);
    }

    private bool XfrEngine_XfrProfileEvent([NotNull] string currentProfileName, [NotNull] IEnumerable<string> allowedProfiles, [CanBeNull] string messageText,
      [NotNull] IXm8State targetXm8State, ref string selectedProfileCode, out SetProfileSameActionForEnum setProfileAction)
    {
      // Set first so the out parameter is assigned on every return path.
      setProfileAction = SetProfileSameActionForEnum.ThisItemOnly;

      // A null message becomes empty instructions for the dialog.
      var presenter = new XfrProfilePresenter(new XfrProfileModel(targetXm8State, allowedProfiles)) {Instructions = messageText ?? string.Empty, CurProfileName = currentProfileName};
      SysAction.RunAction(ShowXfrProfileView, presenter);

      // A null DialogResult counts as not accepted.
      if (presenter.DialogResult.GetValueOrDefault(false))
      {
        var selectedProfileName = presenter.LastProfileSelectedItem;
        // If the dialog is accepted but no profile is selected, or CoreTables is null, control
        // falls through to the final scope check and the method returns false.
        if (string.IsNullOrEmpty(selectedProfileName) == false && targetXm8State.CoreTables != null)
        {
          selectedProfileCode = ProfileUtils.GetProfileCode(selectedProfileName, targetXm8State.CoreTables);
          if (presenter.ItemOnlyChecked == false)
          {
            // Example: with item-only unchecked and same-profile checked, the scope is
            // ThisProfileOnly; with both unchecked, it is AllProfiles.
            setProfileAction = presenter.AllItemsOfSameProfileChecked ? SetProfileSameActionForEnum.ThisProfileOnly : SetProfileSameActionForEnum.AllProfiles;
          }
          return true;
        }
      }

      // The checkbox scope is reported even when the dialog is cancelled, so the caller learns how
      // widely to apply the refusal.
      if (presenter.ItemOnlyChecked == false)
      {
        setProfileAction = presenter.AllItemsOfSameProfileChecked ? SetProfileSameActionForEnum.ThisProfileOnly : SetProfileSameActionForEnum.AllProfiles;
      }

      return false;
    }

    private RenameActionEnum SmartObjectManager_XfrRename(XfrData xfrdata)
    {
      // With no subscriber, a transfer conflict falls back to Rename.
      if (ShowXfrRename != null)
      {
        return ShowXfrRename(xfrdata);
      }
      return RenameActionEnum.Rename;
    }

    private bool SmartObjectManager_XfrSelectDoBackupSend(string path)
    {
      // A null path becomes empty; the backup engine gets no extra options and a false flag.
      var backupEngine = new XfrBackupEngine(path ?? string.Empty, null, _xm8State, _xfrDelegates, null, false);
      return backupEngine.DoBackupSend(null);
    }

    private ApplicationData.BoolEnum SmartObjectManager_YesNoQuestion(string question, bool defaultyes)
    {
      return SysFunc.RunFunc(AskYesNoQuestion, question, defaultyes, ApplicationData.BoolEnum.Unknown);
    }

    #region DynamicProgress methods

    private void ProgressBegin(string action, int maximum, AllowCancelEnum allowCancel)
    {
        // A progress window is opened only when none exists and the delegates can supply one; this
        // also records that this class owns it.
        if (_prog == null && _xfrDelegates != null && _xfrDelegates.DynamicProgressDelegates != null)
        {
            _prog = _xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();
            _iCreatedProg = true;
        }

        // Still called when _prog remains null, for example when no delegates were given.
        ProgressHelpers.Begin(_prog, action, maximum, allowCancel);
    }

    private void ProgressEnd()
    {
        ProgressHelpers.End(_prog);

        // Small hack here just so while we're processing several OpenItems we don't make the
        //  progress pop-up open and close for each item. Seems the closing is what took so long. 
        if (_iCreatedProg && _prog != null && _prog.CurrentIndex < 0)
        {
            // If the delegates are missing, _prog is kept but ownership is cleared, so this method
            // will not try to close it again.
            if (_xfrDelegates != null && _xfrDelegates.DynamicProgressDelegates != null)
            {
                _xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(_prog);
                _prog = null;
            }
            _iCreatedProg = false;
        }
    }

    #endregion
  }
}
