using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using C = Core;
using R = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.DataTransfer.ViewModel
{

    /// <summary>
    /// ViewModel for the XfrEngine class.
    /// This class handles the user interface for the transfer.
    /// </summary>
    public class XfrEngineViewModel : XfrEngine
    {
        #region initialization and lifecycle methods
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sourceXm8State"></param>
        public XfrEngineViewModel(IXm8State sourceXm8State, IXm8State targetXm8State,
            ConflictActions conflictActions) :
            base(sourceXm8State, targetXm8State, conflictActions)
        {
            // These handlers are attached at construction, so the engine can call back to the user
            // interface during any transfer this instance runs.
            OKCancelQuestionEqualsOK =
                new XfrEngine.OKCancelQuestionEqualsOKHandler(XfrEngine_OKCancelQuestionEqualsOK);
            CoreMessageWarning =
                new XfrEngine.CoreMessageWarningHandler(XfrEngine_CoreMessageWarning);
            CoreMessageInfo =
                new XfrEngine.CoreMessageInfoHandler(XfrEngine_CoreMessageInfo);
            // CoreMessageYesNoQuestionEqualYes, XfrSysConfirm and GenericLoginForm are set through
            // the XfrEngine type name instead of through this instance.
            XfrEngine.CoreMessageYesNoQuestionEqualYes =
                new XfrEngine.CoreMessageYesNoQuestionEqualYesHandler(XfrEngine_CoreMessageYesNoQuestionEqualYes);
            XfrConfirm =
                new XfrConfirmHandler(XfrEngine_XfrConfirm);
            XfrRename =
                new XfrRenameHandler(XfrEngine_XfrRename);
            XfrEngine.XfrSysConfirm =
                new XfrEngine.XfrSysConfirmHandler(XfrEngine_XfrSysConfirm);
            XfrProfileEvent =
                new XfrEngine.XfrProfileEventHandler(XfrEngine_XfrProfileEvent);
            XfrEngine.GenericLoginForm =
                new XfrEngine.GenericLoginFormHandler(XfrEngine_GenericLoginForm);
            GeneratePriceListAuditRpt =
                new XfrEngine.PriceListAuditRptHandler(XfrEngine_GeneratePriceListAuditRpt);
        }
        #endregion initialization and lifecycle methods

        #region public events
        /// <summary>
        /// Raised when a user has to be confirmed to proceed when
        /// transfering an object that has the same name as one in the
        /// target database.
        /// </summary>
        public event Action<XfrRenameDialogPresenter> ShowRenameEvent;

        public event Action<XfrConfirmDialogPresenter> ShowConfirmEvent;

        public event Func<PriceList, string, IXm8State, bool> DisplayPLAuditReportEvent;

        /// <summary>
        /// Raised when the user has to select a profile.
        /// </summary>
        public event Action<XfrProfilePresenter> ShowXfrProfileViewEvent;

        /// <summary>
        /// Raised when a system confirmation is required from the user.
        /// </summary>
        public event Action<XfrSysConfirmDialogPresenter> ShowSysConfirmDialogEvent;

        /// <summary>
        /// Raised when a YesNo confirmation is required from the user.
        /// </summary>
        public event Func<string, bool> AskYesNoQuestionEvent;

        /// <summary>
        /// Raised to inform user of a situation.
        /// </summary>
        public event Action<string> ShowInfoEvent;

        /// <summary>
        /// Raised to inform the user of an unexpected situation.
        /// </summary>
        public event Action<string> SendWarningEvent;

        /// <summary>
        /// Raised when a confirmation is required from the user.
        /// </summary>
        public event Func<string, bool> OkCancelQuestionEvent;
        #endregion public events

        #region event handlers
        #region function to win32 _dll
        /// <summary>
        /// Called to inform the user of a situation.
        /// </summary>
        /// <returns></returns>
        private void XfrEngine_CoreMessageInfo(string message)
        {
            // Each handler that waits on the user records when it started and, in finally, adds
            // the wait to _timeWaiting even when the handler throws, so the wait is kept out of
            // the transfer's elapsed time.
            DateTime timeStarted = StartUI();
            try
            {
                SysAction.RunAction(ShowInfoEvent, message);
            }
            finally
            {
                StopUI(timeStarted);
            }
        }

        /// <summary>
        /// Called to warn the user of an issue.
        /// </summary>
        /// <returns></returns>
        private void XfrEngine_CoreMessageWarning(string message)
        {
            DateTime timeStarted = StartUI();
            try
            {
                SysAction.RunAction(SendWarningEvent, message);
            }
            finally
            {
                StopUI(timeStarted);
            }
        }

        /// <summary>
        /// Called when a YesNo confirmation is required from the user.
        /// </summary>
        /// <returns></returns>
        private bool XfrEngine_CoreMessageYesNoQuestionEqualYes(string message)
        {
            DateTime timeStarted = StartUI();
            try
            {
                // If no handler is attached, the answer is false (No).
                return SysFunc.RunFunc(AskYesNoQuestionEvent, message, false);
            }
            finally
            {
                StopUI(timeStarted);
            }
        }

        /// <summary>
        /// Called to generate price list audit report.
        /// </summary>
        /// <returns></returns>
        private bool XfrEngine_GeneratePriceListAuditRpt(PriceList pl, string filename, IXm8State xm8state)
        {
            // Report generation is not timed, so its duration counts toward the elapsed time.
            return SysFunc.RunFunc(DisplayPLAuditReportEvent, pl, filename, xm8state, false);
        }

        /// <summary>
        /// Called when a user password is required.
        /// </summary>
        /// <returns></returns>
        private bool XfrEngine_GenericLoginForm(XfrData xfrdata, IXm8State xm8state, string user, out string reason)
        {
            // reason must be set before the out call because it is an out parameter; the handler
            // then sets it again.
            reason = string.Empty;

            DateTime timeStarted = StartUI();
            try
            {
                // If no login handler is attached, the result is false and reason stays empty.
                return SysFunc.RunFunc(ShowGenericLoginFormEvent, xfrdata, xm8state, user, out reason, string.Empty, false);
            }
            finally
            {
                StopUI(timeStarted);
            }
        }

        public OutFunc<XfrData, IXm8State, string, string, bool> ShowGenericLoginFormEvent;

        /// <summary>
        /// Called when a YesNo confirmation is required from the user and
        /// if ok then OK action is executed else Cancel action.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool XfrEngine_OKCancelQuestionEqualsOK(string text)
        {
            DateTime timeStarted = StartUI();
            try
            {
                // If no handler is attached, the answer is false, which is treated as Cancel.
                return SysFunc.RunFunc(OkCancelQuestionEvent, text, false);
            }
            finally
            {
                StopUI(timeStarted);
            }
        }
        #endregion function to win32 _dll

        /// <summary>
        /// Shows confirmation form.
        /// </summary>
        /// <param name="xfrData"></param>
        /// <param name="sameActionFor"></param>
        /// <returns></returns>
        private XfrConfirmFlag XfrEngine_XfrConfirm([NotNull] XfrData xfrData,
            out ConflictSameActionForEnum sameActionFor)
        {
            // This repeats XfrEngineMethods.ShowConfirmDialog, except that the dialog is shown
            // through ShowConfirmEvent. Unlike the other dialogs here, the wait is not timed.
            sameActionFor = ConflictSameActionForEnum.ThisItemOnly;
            if (ShowConfirmEvent == null)
            {
                // With nobody listening, an existing item is updated without asking.
                return XfrConfirmFlag.Overwrite;
            }
            XfrConfirmDialogModel m = new XfrConfirmDialogModel(xfrData);

            XfrConfirmDialogPresenter presenter =
                new XfrConfirmDialogPresenter(m);

            SysAction.RunAction(ShowConfirmEvent, presenter);

            // A null DialogResult counts as OK. Only an explicit Cancel skips without setting
            // sameActionFor.
            if (presenter.DialogResult != false)
            {
                sameActionFor = m.SameActionFor;
                switch (m.Action)
                {
                    case ConflictActionEnum.Update:
                        return XfrConfirmFlag.Overwrite;
                    case ConflictActionEnum.UpdatePartial:
                        return XfrConfirmFlag.MergeOrRename;
                    case ConflictActionEnum.Rename:
                        return XfrConfirmFlag.MergeOrRename;
                }
            }

            return XfrConfirmFlag.Skip;
        }

        /// <summary>
        /// This method is called to display the dialog to allow the user
        /// to select a profile before running the transfer.
        /// This method implements the XfrEngine.XfrProfileEvent delegate.  
        /// </summary>
        /// <param name="currentProfileName"></param>
        /// <param name="allowedProfiles"></param>
        /// <param name="messageText"></param>
        /// <param name="setProfileAction"></param>
        private bool XfrEngine_XfrProfileEvent([NotNull] string currentProfileName,
            [NotNull] IEnumerable<string> allowedProfiles, [NotNull] string messageText,
            [NotNull] IXm8State targetXm8State, [CanBeNull] ref string selectedProfileCode,
            out SetProfileSameActionForEnum setProfileAction)
        {
            DateTime timeStarted = StartUI();

            // By default the profile choice applies to this item only; this is changed only when
            // the "item only" box is unchecked.
            setProfileAction = SetProfileSameActionForEnum.ThisItemOnly;

            try
            {
                XfrProfilePresenter profilePresenter =
                    new XfrProfilePresenter(new XfrProfileModel(targetXm8State, allowedProfiles))
                    {
                        Instructions = messageText,
                        CurProfileName = currentProfileName
                    };

                SysAction.RunAction(ShowXfrProfileViewEvent, profilePresenter);

                if (profilePresenter.DialogResult == true)
                {
                    // user selected a profile
                    string lastProfile = profilePresenter.LastProfileSelectedItem;
                    // OK with no profile selected is handled like Cancel and returns false, but
                    // the scope checkboxes are still read below.
                    if (!string.IsNullOrEmpty(lastProfile))
                    {
                        selectedProfileCode = ProfileUtils.GetProfileCode(
                            lastProfile, targetXm8State.CoreTables);

                        if (!profilePresenter.ItemOnlyChecked)
                        {
                            setProfileAction = 
                                profilePresenter.AllItemsOfSameProfileChecked
                                ? SetProfileSameActionForEnum.ThisProfileOnly
                                : SetProfileSameActionForEnum.AllProfiles;
                        }

                        return true;
                    }
                }

                // On Cancel or an empty choice, the scope checkboxes are still applied, so the "no
                // profile" decision can cover other items too.
                if (!profilePresenter.ItemOnlyChecked)
                {
                    setProfileAction =
                        profilePresenter.AllItemsOfSameProfileChecked
                        ? SetProfileSameActionForEnum.ThisProfileOnly
                        : SetProfileSameActionForEnum.AllProfiles;
                }

            }
            finally
            {
                StopUI(timeStarted);
            }
            return false;
        }

        /// <summary>
        /// Display a textbox on the form when an item is being transfered
        /// and it already exists in the target database.  The user is prompted to see
        /// if they want to overwrite the target database or rename the item.
        /// This method implements the XfrEngine.XfrRename delegate.
        /// </summary>
        /// <param name="xfrData"></param>
        /// <returns></returns>
        private RenameActionEnum XfrEngine_XfrRename([NotNull] XfrData xfrData)
        {
            // This matches XfrEngineMethods.OnRename, but the dialog is shown through
            // ShowRenameEvent.
            if (ShowRenameEvent == null)
            {
                return RenameActionEnum.Skip;
            }
            else
            {
                bool tryAgain = true;
                XfrItem current = xfrData.CurrentItem;
                string newName = current.Code;

                while (tryAgain)
                {
                    XfrRenameDialogModel m = new XfrRenameDialogModel();

                    m.Initialize(current.DataType, current.Code, newName,
                        xfrData.TargetXm8State ?? xfrData.SourceXm8State);

                    XfrRenameDialogPresenter presenter =
                        new XfrRenameDialogPresenter(m);

                    SysAction.RunAction(ShowRenameEvent, presenter);

                    if (presenter.DialogResult == false)
                    {
                        return RenameActionEnum.Abort;
                    }
                    else if (presenter.DialogResult == true)
                    {
                        newName = m.NewName;
                    }
                    else
                    {
                        return RenameActionEnum.Skip;
                    }

                    // OK with an unchanged name keeps tryAgain true, so the dialog appears again.
                    if (newName != current.Code)
                    {
                        tryAgain = xfrData.CodeExists(newName);

                        current.RenamedCode = newName;
                    }
                }

                return RenameActionEnum.Rename;
            }
        }

        /// <summary>
        /// This method is called to display a conformation dialog
        /// to the user and returns the confirm flag chosen on the dialog.
        /// This method implements the XfrEngine.XfrSysConfirm delegate.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="mergeOpt"></param>
        /// <returns></returns>
        private XfrConfirmFlag XfrEngine_XfrSysConfirm([NotNull] string msg, bool mergeOpt)
        {
            DateTime timeStarted = StartUI();
            try
            {
                XfrSysConfirmDialogModel m = new XfrSysConfirmDialogModel(msg, mergeOpt);

                SysAction.RunAction(ShowSysConfirmDialogEvent, new XfrSysConfirmDialogPresenter(m));
                // The flag is read from the model after the dialog closes; if no handler is
                // attached, this is whatever the model's constructor set.
                return m.ConfirmFlag;
            }
            finally
            {
                StopUI(timeStarted);
            }
        }

        /// <summary>
        /// Return the current time.
        /// </summary>
        /// <returns></returns>
        private static DateTime StartUI()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// This method is called when the user interaction has finished.
        /// It adds the time spent waiting on the user to the waiting time so that
        /// the elapsed time will be for the amount of time the xfr is actually running.
        /// </summary>
        /// <param name="timeStated"></param>
        private void StopUI(DateTime timeStated)
        {
            // Example: a dialog that is open from 10:00:00 to 10:00:45 adds 45 seconds to
            // _timeWaiting.
            _timeWaiting += DateTime.Now.Subtract(timeStated);
        }
        #endregion event handlers
    }
}
