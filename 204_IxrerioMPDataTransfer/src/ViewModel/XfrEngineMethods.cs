using Core.Busi.XactNet;
using Core.MP.XactNet;
using Core.Sys;
using System;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.DataTransfer.Presenter;
using C = Core;
using R = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    /// <summary>
    /// Application specific code to support transfering ixrerio data.
    /// </summary>
    public class XfrEngineMethods
    {
        #region static methods
        /// <summary>
        /// Called when an object's name (code) has to be changed.
        /// When the showRename argument is passed with a Action function then
        /// this method will run the application specific rename method.
        /// If this arguement is null then the rename
        /// will be skipped and the xfr allowed to continue.
        /// </summary>
        /// <param name="xfrData"></param>
        /// <param name="showRename"></param>
        /// <returns>see RenameActionEnum</returns>
        public static RenameActionEnum OnRename(
            [NotNull] XfrData xfrData, [CanBeNull] Action<XfrRenameDialogPresenter> showRename)
        {
            // With no dialog to show, the rename is reported as skipped so the transfer can go on
            // without renaming this item.
            if (showRename == null)
            {
                return RenameActionEnum.Skip;
            }
            else
            {
                bool tryAgain = true;
                XfrItem current = xfrData.CurrentItem;
                string newName = current.Code;

                // The dialog is shown again until the user picks a name that is not already in
                // use, cancels or closes it; each pass starts from the name typed last.
                while (tryAgain)
                {
                    // A new model and presenter are built on each pass, so nothing from the
                    // previous showing carries over except the name.
                    XfrRenameDialogModel m = new XfrRenameDialogModel();

                    m.Initialize(current.DataType, current.Code, newName,
                        xfrData.TargetXm8State ?? xfrData.SourceXm8State);

                    XfrRenameDialogPresenter presenter = new XfrRenameDialogPresenter(m);

                    SysAction.RunAction(showRename, presenter);

                    // DialogResult is a nullable bool: false means Cancel, true means OK, and null
                    // (closed without either) counts as a skip.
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

                    // If the name is unchanged, tryAgain stays true and the dialog opens again, so
                    // OK with the old name never ends the loop.
                    if (newName != current.Code)
                    {
                        tryAgain = xfrData.CodeExists(newName);

                        // RenamedCode is set even when the name is taken, so a later Cancel or
                        // skip leaves the last name tried on the item.
                        current.RenamedCode = newName;
                    }
                }

                return RenameActionEnum.Rename;
            }
        }

        /// <summary>
        /// Called when an object that already exists in the target database is encountered.
        /// When the showConfirm argument is a Action function then
        /// this method will run the application specific confirm method to determine
        /// the disposition (what to do with the object).
        /// If the showConfirm argument is null then the current object is updated.
        /// </summary>
        /// <param name="xfrData"></param>
        /// <param name="showConfirm"></param>
        /// <returns>see XfrConfirmFlag</returns>
        public static XfrConfirmFlag ShowConfirmDialog(
            [NotNull] XfrData xfrData, [CanBeNull] Action<XfrConfirmDialogPresenter> showConfirm,
            [NotNull] out ConflictSameActionForEnum sameActionFor)
        {
            // The out value has to be set before any return, so it starts as Unknown and is only
            // replaced when the user confirms.
            sameActionFor = ConflictSameActionForEnum.ThisItemOnly;
            if (showConfirm == null)
            {
                // With no dialog to show, an existing item is updated.
                return XfrConfirmFlag.Overwrite;
            }
            XfrConfirmDialogModel m;

            m = new XfrConfirmDialogModel(xfrData);

            XfrConfirmDialogPresenter presenter =
                new XfrConfirmDialogPresenter(m);

            SysAction.RunAction(showConfirm, presenter);

            // A null DialogResult is handled the same way as OK, so closing the dialog still
            // returns the chosen action.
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

            // Cancel, and any action other than Update, UpdatePartial or Rename, end here as Skip.
            return XfrConfirmFlag.Skip;
        }
        #endregion static methods
    }
}
