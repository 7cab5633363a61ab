/*
 * Decides what to do when a line item being transferred duplicates one already in the group, or
 * has undefined quantity variables. If an earlier answer was an "all" choice, the callback gets
 * its answer at once. Otherwise a LinDupModel dialog is built and a presenter is passed to
 * ShowLinDupView, and the caller's callback gets the picked option when the window closes.
 * Duplicate and quantity prompts remember their own last option and bold flag. An abort from
 * either prompt is stored in LastOptionSelected, and every later prompt then returns LIN_DC_ABORT
 * without showing a window.
 */
using Core.Data.Res;
using Core.Sys;
using System;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.MP.EWD.Model.LinHelpers
{
    public class LinDuplicateCheck
    {
        /// <summary>
        /// The caller must set this before any prompt can be shown; while it is null,
        /// ShowLinDupForm shows nothing and the onComplete callback is never run.
        /// </summary>
        public Action<LinDupPresenter> ShowLinDupView;

        private IntPtr _parentWin;
        private EDPL _edPL;
        /// <summary>
        /// Both remembered options start at LIN_DC_ALLOW_ITEM, which is neither "all" choice, so
        /// the first duplicate prompt and the first quantity prompt go on to the dialog.
        /// </summary>
        private Options _lastOptionSelected = Options.LIN_DC_ALLOW_ITEM;
        private Options _lastOptionQty = Options.LIN_DC_ALLOW_ITEM;
        private Options _validOptions;

        private bool _markDupBold;
        private bool _markQtyBold;

        public LinDuplicateCheck(IntPtr parentWin, EDPL edPL, Options validOptions)
        {
            _parentWin = parentWin;
            _edPL = edPL;
            _validOptions = validOptions;
        }

        public IntPtr ParentWin
        {
            get { return _parentWin; }
        }

        public Options LastOptionSelected
        {
            get { return _lastOptionSelected; }
            set { _lastOptionSelected = value; }
        }

        public Options LastOptionQuantity
        {
            get { return _lastOptionQty; }
            set { _lastOptionQty = value; }
        }

        public Options ValidOptions
        {
            get { return _validOptions; }
            set { _validOptions = value; }
        }

        public bool MarkedBoldForDupe
        {
            get { return _markDupBold; }
        }

        public bool MarkedBoldForQty
        {
            get { return _markQtyBold; }
        }

        /// <summary>
        /// Only asks about items that already exist in the group; for a new item the answer is
        /// LIN_DC_NONE at once. On this path the dialog allows modifying the item.
        /// </summary>
        public void AllowItem(int grpID, TransferItemDoc transferItem, Action<Options> onComplete)
        {
            if (_edPL.ED.DoesLineItemExist(grpID, transferItem))
            {
                DoAllowItem(grpID, transferItem.Cat, transferItem.Sel, true, onComplete);
            }
            else
            {
                if (onComplete != null)
                {
                    onComplete(Options.LIN_DC_NONE);
                }
            }
        }

        /// <summary>
        /// Results only leave through onComplete, so with no callback there is nothing to do and
        /// the method returns at once.
        /// </summary>
        private void DoAllowItem(int grpID, string cat, string sel, bool allowModify, Action<Options> onComplete)
        {
            if (onComplete == null)
                return;

            if (_lastOptionSelected == Options.LIN_DC_SKIP_ALL_DUPES)
            {
                onComplete(Options.LIN_DC_SKIP_ITEM);
            }
            else if (_lastOptionSelected == Options.LIN_DC_ALLOW_ALL_DUPES)
            {
                onComplete(Options.LIN_DC_ALLOW_ITEM);
            }
            else
            {
                // With modification not allowed, a remembered LIN_DC_MODIFY is changed into
                // LIN_DC_ALLOW_ALL_DUPES before the dialog opens; this also changes the stored
                // state, so the next call answers LIN_DC_ALLOW_ITEM straight away.
                if (allowModify == false && _lastOptionSelected == Options.LIN_DC_MODIFY)
                {
                    _lastOptionSelected = Options.LIN_DC_ALLOW_ALL_DUPES;
                }

                // The category and selector codes are turned into display text before they go into
                // the message, and the group path names the group the item is being added to.
                string catDisplay = _edPL.Translator.CatCodeToDisplay(cat);
                string selDisplay = _edPL.Translator.SelCodeToDisplay(cat, sel);
                string buffer = RS.EWD2_DUPLICATE_ITEM_FOUND(catDisplay, selDisplay);
                string grpPathString = _edPL.ED.BuildGroupPath(grpID, true, true);
                ShowLinDupForm(_lastOptionSelected, grpPathString, buffer, allowModify, true, onComplete);
            }
        }

        /// <summary>
        /// Uses the same shortcut rules as duplicates but reads _lastOptionQty. It passes null for
        /// allowModify, so the dialog keeps its default modify setting, and false for markDupBold,
        /// so the answer is saved in the quantity fields.
        /// </summary>
        public void AllowQuantity(int grpID, string cat, string sel, Action<Options> onComplete)
        {
            if (onComplete == null)
                return;
            
            if (_lastOptionQty == Options.LIN_DC_SKIP_ALL_DUPES)
            {
                onComplete(Options.LIN_DC_SKIP_ITEM);
            }
            else if (_lastOptionQty == Options.LIN_DC_ALLOW_ALL_DUPES)
            {
                onComplete(Options.LIN_DC_ALLOW_ITEM);
            }
            else
            {
                string catDisplay = _edPL.Translator.CatCodeToDisplay(cat);
                string selDisplay = _edPL.Translator.SelCodeToDisplay(cat, sel);
                string buffer = RS.EWD2_UNDEFINED_VARS_(catDisplay, selDisplay);
                string grpPathString = _edPL.ED.BuildGroupPath(grpID, true, true);
                ShowLinDupForm(_lastOptionQty, grpPathString, buffer, null, false, onComplete);
            }
        }

        private void ShowLinDupForm(Options lastOption, string grpPathString, string buffer, bool? allowModify, bool markDupBold, Action<Options> onComplete)
        {
            var dlg = new LinDupModel(_validOptions, lastOption, grpPathString, buffer);

            if (allowModify.HasValue)
            {
                dlg.AllowModifyItem = allowModify.Value;
            }

            var presenter = new LinDupPresenter(dlg);
            if (ShowLinDupView != null)
            {
                // LinDupViewComplete sets the memory that matches the dialog.
                presenter.WindowClosedEvent += (p) =>
                {
                    if (onComplete != null)
                    {
                        onComplete(LinDupViewComplete(p, markDupBold));
                    }
                };

                // Checks LastOptionSelected even for quantity prompts, so once any prompt has been
                // aborted, each later one gets LIN_DC_ABORT through LinDupViewComplete and no
                // window opens.
                if (LastOptionSelected == Options.LIN_DC_ABORT)
                {
                    dlg.DialogAccepted = false;
                    if (onComplete != null)
                    {
                        onComplete(LinDupViewComplete(dlg, markDupBold));
                    }
                }
                else
                {
                    ShowLinDupView(presenter);
                }
            }                           
            else
            {
                dlg.DialogAccepted = false;
            }
        }

        /// <summary>
        /// When the dialog is accepted, it stores the picked option and bold flag in the duplicate
        /// or quantity fields, chosen by markDupBold, and returns that option. When it is not
        /// accepted, LastOptionSelected becomes LIN_DC_ABORT whichever prompt it was.
        /// </summary>
        private Options LinDupViewComplete(LinDupModel model, bool markDupBold)
        {
            if (model.DialogAccepted)
            {
                Options option = model.OptionPicked;
                if (markDupBold)
                {
                    _markDupBold = model.MarkBold;
                    LastOptionSelected = option;
                }
                else
                {
                    _markQtyBold = model.MarkBold;
                    LastOptionQuantity = option;
                }
                return option;
            }

            LastOptionSelected = Options.LIN_DC_ABORT;
            return Options.LIN_DC_ABORT;
        }
    }
}
