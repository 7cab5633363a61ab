/*
 * Writes changes made in an estimate back into a stored price list, asking the user before each
 * change. Each public entry point records the price-list code and takes a modify lock through the
 * price-list table with GetPLForEditing, which also reloads _pl from the table and turns down
 * read-only lists. It then compares the estimate's item, component or supporting event with the
 * price list's copy and applies accepted changes to _pl, setting _changed. DoneEditingPL closes
 * every edit: it saves when told to commit and something changed, releases the lock and drops _pl.
 * Questions and errors go to host-supplied delegates when set, and otherwise to message boxes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Windows.Forms;

using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
// The price list's own documents (both Ixrerio.Data.PLDoc and Ixrerio.Data.ProjDoc hold the names).
using CategoryDoc = Ixrerio.Data.PLDoc.CategoryDoc;
using ItemDoc = Ixrerio.Data.PLDoc.ItemDoc;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// One instance serves one edit session on one price list. The lock, pending-change and saved
    /// flags are instance state, so calls on one instance must not overlap.
    /// </summary>
    public class ChangePriceList
    {
        private WrapperIWin32Window _parent;
        private IPriceList _plTable;
        /// <summary>
        /// Starts as the list given to the constructor. It is replaced by a freshly loaded copy
        /// each time a lock is taken, and set to null by DoneEditingPL.
        /// </summary>
        private PriceList _pl;
        private string _plCode;
        /// <summary>
        /// Receives the lock-failure text from AskComplexQuestion. DoItemNotFound copies it into
        /// its own reason when component matching is cancelled.
        /// </summary>
        private string _reason;
        /// <summary>
        /// Result of the last save attempt. The static CheckItemInPriceList reads it through
        /// PriceListSaved to decide whether to reopen the list.
        /// </summary>
        private bool _saved;
        /// <summary>
        /// True while this instance holds the table's modify lock. GetPLForEditing sets it, and
        /// DoneEditingPL clears it along with the unlock.
        /// </summary>
        private bool _locked;
        /// <summary>
        /// Set when an edit is applied to _pl, and cleared whenever a new lock is taken.
        /// DoneEditingPL saves only when this is set.
        /// </summary>
        private bool _changed;
        private IXm8State _xm8State;

        /// <summary>
        /// Prefix for errors shown by the built-in message box, for example "Caption:  error". Each
        /// public entry point sets it.
        /// </summary>
        private string _caption = "";

        /// <summary>
        /// Sticky answer to the add-missing-component question within one line item. YesToAll and
        /// NoToAll stop further prompts, and ResetAllAnswers sets it back to Cancel so that the
        /// next item asks again.
        /// </summary>
        private ConfirmDialog.AnswerEnum _addCmpAnswer = ConfirmDialog.AnswerEnum.Cancel;

        /// <summary>
        /// Lets a host route error messages somewhere other than a warning box.
        /// </summary>
        public delegate void HasError(string error);
        /// <summary>
        /// Lets a host answer yes/no questions, for example without showing a dialog.
        /// </summary>
        public delegate DialogResult YesNoQuestion(string question);

        public ChangePriceList(PriceList pl, IPriceList plTable, WrapperIWin32Window parent, IXm8State xm8State)
        {
            this._pl = pl;
            this._plTable = plTable;
            this._parent = parent;
            this._xm8State = xm8State;
        }

        public PriceList PL
        {
            get
            {
                return _pl;
            }
        }

        public bool PriceListSaved
        {
            get
            {
                return _saved;
            }
        }

        private HasError _hasErrorFunction = null;
        public HasError HasErrorFunction
        {
            set
            {
                _hasErrorFunction = value;
            }
            get
            {
                return _hasErrorFunction;
            }
        }

        private YesNoQuestion _yesNoQuestionFunction = null;
        public YesNoQuestion YesNoQuestionFunction
        {
            set
            {
                _yesNoQuestionFunction = value;
            }
            get
            {
                return _yesNoQuestionFunction;
            }
        }

        /// <summary>
        /// Returns true at once if the lock is already held, without reloading. Otherwise it locks,
        /// resets _changed and reloads _pl from the table. If loading fails or the list is
        /// Fendanex-priced or modify-protected, it sets reason, unlocks and returns false.
        /// </summary>
        private bool GetPLForEditing(ref string reason)
        {
            string[] users;
            if (!_locked)
            {
                this._locked = _plTable.Lock(_plCode, LockTypeEnum.Modify, null, out users);
                if (!_locked)
                {
                    // The users returned by the failed lock call are named in the message.
                    string s = string.Join(", ", users) + "'";
                    reason = RS.EWD2_CANT_GET_MODIFY_LOCK(s);
                }
                else
                {
                    _changed = false;
                    PLDoc pldoc = null;
                    if ( _plTable.SelectDoc(_plCode, out pldoc, out reason))
                    {
                        if (pldoc.PLInfo.FendanexPricing || pldoc.PLInfo.ProtectModify)
                        {
                            reason = RS.EWD2_PL_READ_ONLY;
                        }
						// The loaded list replaces _pl even when it is read-only, although the
						// lock is then released below.
						_pl = new PriceList(pldoc);
                    }
                    // A non-empty reason from SelectDoc or the read-only check means editing
                    // cannot go on, so the lock is given back straight away.
                    if (reason.Length > 0)
                    {
                        _plTable.Unlock(_plCode);
                        _locked = false;
                    }
                }
            }
            return _locked;
        }

        /// <summary>
        /// Ends an edit whether or not it was committed. When locked, the lock is always released
        /// and the result is false only if the save failed. When not locked, the result is true
        /// only if no change is pending, since unsaved changes could not be stored.
        /// </summary>
        private bool DoneEditingPL(bool commit, ref string reason)
        {
            bool ok;
            if (_locked)
            {
                ok = true;
                if (commit && _changed)
                {
                    // Stamps the modification time and the current user before the document is
                    // written.
                    _pl.PLDoc.PLInfo.Modified = new XWDateTime(true);
                    _pl.PLDoc.PLInfo.User = _xm8State.UserCode;
                    this._saved = _plTable.AddOrUpdateDoc(true, _plCode, _pl.PLDoc);
                    if (!_saved)
                    {
                        reason = RS.EWD2_CANT_SAVE_PL;
                        ok = false;
                    }
                }
                _plTable.Unlock(_plCode);
                _locked = false;
            }
            else
            {
                ok = !_changed;
            }
            // Dropping _pl forces the next edit to reload the list under a fresh lock.
            _pl = null;
            return ok;
        }

        /// <summary>
        /// Always succeeds. It stores the code used by every lock, load and save, and clears the
        /// reason left by an earlier call.
        /// </summary>
        private bool InitialTest(string code)
        {
            _plCode = code;
            _reason = "";
            return true;
        }

        private void ShowError(string error)
        {
            if (_hasErrorFunction != null)
            {
                _hasErrorFunction(error);
            }
            else
            {
                string message = String.Format("{0}:  {1}", _caption, error);
                MessageBoxOld.Warning(_parent, message);
            }
        }

        private DialogResult AskYesNoQuestion(string question)
        {
            if (_yesNoQuestionFunction != null)
            {
                return _yesNoQuestionFunction(question);
            }
            else
            {
                return MessageBoxOld.YesNoQuestion(_parent, question);
            }
        }

        /// <summary>
        /// Always shows the message box, even when YesNoQuestionFunction is set, so that the
        /// default button can be chosen.
        /// </summary>
        private DialogResult AskYesNoQuestion(string question, MessageBoxDefaultButton defaultButton)
        {
            return MessageBoxOld.YesNoQuestion(_parent, question, defaultButton);
        }

        /// <summary>
        /// Adds or updates an item in _pl under the parent header of any existing item with the
        /// same code. It returns false only when PutToPL is aborted.
        /// </summary>
        private bool InsertPLItem(string cat, string sel, TransferItemDoc xferItem, DuplicateResolution duplicateResolutionFunction)
        {
            bool success = false;
            try
            {
                // The selection code is saved first because PutToPL may change it, for example
                // when a duplicate is resolved by cloning.
                string saveSel = xferItem.Sel;
                ItemDoc itemDoc;
                HeaderDoc headerDoc = null;
                if (_pl.GetItem(cat, sel, out itemDoc))
                {
                    itemDoc.GetParentHeader(out headerDoc);
                }
                xferItem.PutToPL(_pl, headerDoc, duplicateResolutionFunction);
                success = true;
                // Records whether an item now exists under the original category and selection.
                _changed = _pl.GetItem(cat, saveSel, out itemDoc);
            }
            catch (PutToPLAbortedException )
            {
            }
            return success;
        }

        /// <summary>
        /// Updates a price-list labor, material or equipment component from its project version. It
        /// locks first and returns without a message if the lock cannot be got.
        /// </summary>
        public void ReflectChangesInPriceList(string code, Ixrerio.Data.ProjDoc.ComponentDoc projCmp)
        {
            _caption = RS.EWD2_CHANGE_PL_COMPONENT;

            if (!InitialTest(code))
            {
                return;
            }

            string reason = "";
            string task = RS.EWD2_ERROR_MODIFYING_COMPONENT;

            if (!GetPLForEditing(ref reason))
            {
                return;
            }

            bool priceDifference = false;
            bool allDifferences = false;
            MaterialComponentDoc plMatCmp = null;
            LaborComponentDoc plLabCmp = null;
            EquipmentComponentDoc plEquCmp = null;
            // Div "M" is material, "E" is equipment, and any other value is treated as labor. A
            // component missing from the price list leaves both difference flags false, so nothing
            // is asked.
            if (projCmp.Div == "M")
            {
                if (_pl.GetMaterialComponent(projCmp.Code, out plMatCmp))
                {
                    TransferMaterialComponentDoc.IsDifferent(projCmp, plMatCmp, out priceDifference, out allDifferences);
                }
            }
            else if (projCmp.Div == "E")
            {
                if (_pl.GetEquipmentComponent(projCmp.Code, out plEquCmp))
                {
                    TransferEquipmentComponentDoc.IsDifferent(projCmp, plEquCmp, out priceDifference, out allDifferences);
                }
            }
            else
            {
                if (_pl.GetLaborComponent(projCmp.Code, out plLabCmp))
                {
                    TransferLaborComponentDoc.IsDifferent(projCmp, plLabCmp, out priceDifference, out allDifferences);
                }
            }

            bool ok = false;
            // The user is asked only if something beyond price differs and the list is neither
            // Fendanex-priced nor modify-protected. The default button is No.
            if ((allDifferences
                && _pl != null
                && !_pl.PLDoc.PLInfo.FendanexPricing
                && !_pl.PLDoc.PLInfo.ProtectModify
                && AskYesNoQuestion(RS.EWD2_COMPONENT_DIFFERS_FROM_PL(projCmp.Code), MessageBoxDefaultButton.Button2) == DialogResult.Yes))
            {
                ok = true;
                // Inside this block allDifferences is true, so priceOnly is always false here and
                // ModifyPL gets a full update.
                bool priceOnly = !allDifferences;
                if (allDifferences)
                {
                    TransferComponentDoc.CreateFromProj(projCmp);
                    ok = true;
                }

                // The lock was taken at the start of this method, so this call returns true at
                // once.
                if (ok && !GetPLForEditing(ref reason))
                {
                    ShowError(RS.EWD2_REASON(task, reason));
                    ok = false;
                }
                if (ok)
                {
                    if (plMatCmp != null)
                    {
                        _changed = TransferMaterialComponentDoc.ModifyPL(projCmp, _pl, plMatCmp, true, null, priceOnly);
                    }
                    else if (plLabCmp != null)
                    {
                        _changed = TransferLaborComponentDoc.ModifyPL(projCmp, _pl, plLabCmp, true, null, priceOnly);
                    }
                    else if (plEquCmp != null)
                    {
                        _changed = TransferEquipmentComponentDoc.ModifyPL(projCmp, _pl, plEquCmp, true, null, priceOnly);
                    }
                }
            }
            // If the user declined, ok is false and the locked list is released without saving.
            // Because the lock was held, no error follows.
            if (!DoneEditingPL(ok, ref reason))
            {
                ShowError(RS.EWD2_REASON(task, reason));
            }
        }

        /// <summary>
        /// Same flow as the component overload but for supporting events. Here the lock is taken up
        /// front only when no price list was supplied, the question uses the hooked yes/no
        /// function, and there is no read-only check before asking.
        /// </summary>
        public void ReflectChangesInPriceList(string code, SuppEventDoc projSpt)
        {
            _caption = RS.EWD2_CHANGE_PL_SUPP_EVENT;

            if (!InitialTest(code))
            {
                return;
            }

            string reason = "";
            string task = RS.EWD2_ERR_MODIFYING_SUP_EVENT;

			// When a list was passed in, the comparison below runs on it without a lock. The lock,
			// and with it a reload of _pl, comes only after the user agrees.
			if (_pl == null && !GetPLForEditing(ref reason))
			{
				ShowError(RS.EWD2_REASON(task, reason));
                return;
            }

            bool priceDifference = false;
            bool allDifferences = false;
            MaterialSupportingEventDoc plMatSpt = null;
            LaborSupportingEventDoc plLabSpt = null;
            EquipmentSupportingEventDoc plEquSpt = null;
            if (projSpt.Div == "M")
            {
                if (_pl.GetMaterialSupportingEvent(projSpt.Code, out plMatSpt))
                {
                    TransferSupportingEventDoc.IsDifferent(projSpt, plMatSpt, out priceDifference, out allDifferences);
                }
            }
            else if (projSpt.Div == "E")
            {
                if (_pl.GetEquipmentSupportingEvent(projSpt.Code, out plEquSpt))
                {
                    TransferSupportingEventDoc.IsDifferent(projSpt, plEquSpt, out priceDifference, out allDifferences);
                }
            }
            else
            {
                if (_pl.GetLaborSupportingEvent(projSpt.Code, out plLabSpt))
                {
                    TransferSupportingEventDoc.IsDifferent(projSpt, plLabSpt, out priceDifference, out allDifferences);
                }
            }

            bool ok = false;
            if (allDifferences
                && AskYesNoQuestion(RS.EWD2_SUPPORTING_EVENT_DIFFERS_FR_PL(projSpt.Code)) == DialogResult.Yes)
            {
                ok = true;
                // Inside the block allDifferences is true, so this is always false there.
                bool priceOnly = priceDifference && !allDifferences;
                if (allDifferences)
                {
                    TransferSupportingEventDoc.GetFromProj(projSpt);
                    ok = true;
                }

                if (ok && !GetPLForEditing(ref reason))
                {
                    ShowError(RS.EWD2_REASON(task, reason));
                    ok = false;
                }
                if (ok)
                {
                    if (plMatSpt != null)
                    {
                        _changed = TransferSupportingEventDoc.ModifyPL(_pl, projSpt, plMatSpt, true, null, priceOnly);
                    }
                    else if (plLabSpt != null)
                    {
                        _changed = TransferSupportingEventDoc.ModifyPL(_pl, projSpt, plLabSpt, true, null, priceOnly);
                    }
                    else if (plEquSpt != null)
                    {
                        _changed = TransferSupportingEventDoc.ModifyPL(_pl, projSpt, plEquSpt, true, null, priceOnly);
                    }
                }
            }
            // When no lock was taken, this returns false only if _changed is still set.
            if (!DoneEditingPL(ok, ref reason))
            {
                ShowError(RS.EWD2_REASON(task, reason));
            }
        }

        /// <summary>
        /// Convenience entry used from the estimate side. After a successful save it reopens the
        /// list with the estimate's filter selection and raises the modified notification, so the
        /// caller sees the stored version.
        /// </summary>
        public static void CheckItemInPriceList(Ixrerio.Busi.EDPL.EDPL edpl, WrapperIWin32Window parentWin, TransferItemDoc trItem)
        {
            string code = edpl.GetPLCode();
            ChangePriceList changer = new ChangePriceList(edpl.PL, edpl.ED.Xm8Tables.PriceList, parentWin, edpl.ED.Xm8State);
            changer.CheckItemInPriceList(code, trItem, edpl.ED);
            if (changer.PriceListSaved)
            {
                edpl.PL = edpl.BaseXactOpenPl(edpl.GetPLCode(), true, edpl.ED.Prm.PLFilterSelection);
                edpl.OnPriceListModified();
            }
        }

        /// <summary>
        /// Offers to add a missing estimate item to the price list or to align an existing one. The
        /// lock is taken up front only when no list was supplied; otherwise it is taken at the
        /// first Yes answer.
        /// </summary>
        public void CheckItemInPriceList(string code, TransferItemDoc item, EstData estData)
        {
            _caption = RS.EWD2_CHANGE_PL_ITEM;

            if (!InitialTest(code))
            {
                return;
            }

            if (item == null) return;
            // Items that are homeowner, carry a price note, come from MIL or have activity "M" or
            // "I" are never written back.
            if (item.Homeowner || item.PriceNote.Length > 0 || item.IsFromMIL || item.Act == "M" || item.Act == "I")
            {
                return;
            }

            if (estData.Prm.ApportionSoftCosts)
            {
                return;
            }

            // When import-changes is available, items are written back only for post add-on
            // estimates.
            if (estData.Xm8State.IsAvailable(AvailableEnum.ImportChanges)
                && !estData.Prm.IsPostAddon)
            {
                return;
            }

            string reason = "";
            string task = RS.ERROR_CHECKING_PRICE_LIST_ITEM;

            if (_pl == null)
            {
                if (!GetPLForEditing(ref reason))
                {
                    ShowError(RS.EWD2_REASON(task, reason));
                    return;
                }
            }
            else
            {
                // A supplied read-only list ends the check silently, whereas a read-only list
                // loaded through GetPLForEditing reports its reason.
                if (_pl.PLDoc.PLInfo.FendanexPricing || _pl.PLDoc.PLInfo.ProtectModify)
                {
                    return;
                }
            }
            bool ok = true;

            if (ok)
            {
                ErrorStatus retVal = DoLineItem(item, estData, code, ref reason);
                if (retVal != ErrorStatus.Success)
                {
                    ok = false;
                    // A read error is passed up without a message, although reason has been set.
                    if (retVal != ErrorStatus.ReadError)
                    {
                        ShowError(RS.EWD2_REASON(task, reason));
                    }
                }
            }

            // When ok is false the list is unlocked without saving, which discards every change
            // made for this item.
            if (!DoneEditingPL(ok, ref reason))
            {
                ShowError(RS.EWD2_REASON(task, reason));
            }

        }

        /// <summary>
        /// Returns false only when the user answered Yes and the lock could not be got. A No answer
        /// returns true with isYes false, so callers go on to the next check.
        /// </summary>
        private bool AskQuestion(string question, ref string reason, out bool isYes)
        {
            isYes = AskYesNoQuestion(question) == DialogResult.Yes;
            if (isYes)
            {
                this.GetPLForEditing(ref reason);
                return _locked;
            }
            return true;
        }

        /// <summary>
        /// Maps the hooked yes/no answer onto the dialog answers; that path can never produce
        /// YesToAll or NoToAll. On Yes or YesToAll the lock is taken, with any failure text written
        /// to _reason, and a failed lock turns the answer into Cancel.
        /// </summary>
        private ConfirmDialog.AnswerEnum AskComplexQuestion(string question)
        {
            ConfirmDialog.AnswerEnum answer = ConfirmDialog.AnswerEnum.Cancel;
            if (_yesNoQuestionFunction != null)
            {
                switch (_yesNoQuestionFunction(question))
                {
                    case DialogResult.Yes:
                        answer = ConfirmDialog.AnswerEnum.Yes;
                        break;
                    case DialogResult.No:
                        answer = ConfirmDialog.AnswerEnum.No;
                        break;
                    case DialogResult.Cancel:
                        answer = ConfirmDialog.AnswerEnum.Cancel;
                        break;
                    // Any other dialog result leaves the answer as Cancel.
                    default:
                        break;
                }
            } 
            else
            {
                using (ConfirmDialog dlg = new ConfirmDialog())
                {
                    answer = dlg.Ask(_parent, question, true);
                }
            }            
            switch (answer)
            {
                case ConfirmDialog.AnswerEnum.Yes:
                    GetPLForEditing(ref _reason);
                    if (!_locked)
                    {
                        answer = ConfirmDialog.AnswerEnum.Cancel;
                    }
                    break;
                case ConfirmDialog.AnswerEnum.YesToAll:
                    GetPLForEditing(ref _reason);
                    if (!_locked)
                    {
                        answer = ConfirmDialog.AnswerEnum.Cancel;
                    }
                    break;
            }
            return answer;
        }

        private void ResetAllAnswers()
        {
            _addCmpAnswer = ConfirmDialog.AnswerEnum.Cancel;
        }

        /// <summary>
        /// Callback for MatchInPL when an estimate component is missing from the price list.
        /// Returning true lets matching continue, and returning false stops it.
        /// </summary>
        private bool AddComponentToPL(TransferComponentDoc xferCmp)
        {
            // After YesToAll or NoToAll the earlier answer is reused without asking.
            if (_addCmpAnswer != ConfirmDialog.AnswerEnum.YesToAll && _addCmpAnswer != ConfirmDialog.AnswerEnum.NoToAll)
            {
                _addCmpAnswer = AskComplexQuestion(RS.EWD2_NOT_IN_PL_ADD(xferCmp.Code));
            }
            switch (_addCmpAnswer)
            {
                case ConfirmDialog.AnswerEnum.No:
                    return true;
                case ConfirmDialog.AnswerEnum.NoToAll:
                    return true;
                case ConfirmDialog.AnswerEnum.Cancel:
                    return false;
                // Reached for Yes and YesToAll: a new price-list component of the matching kind is
                // filled from the transfer component and appended.
                default:
                {
                    if (xferCmp is TransferLaborComponentDoc)
                    {
                        LaborComponentDoc plCmp = new LaborComponentDoc();
                        ((TransferLaborComponentDoc)xferCmp).WriteToLabPL(PL, plCmp);
                        _pl.PLDoc.Components.LaborComponents.Add(plCmp);
                        return true;
                    }
                    if (xferCmp is TransferMaterialComponentDoc)
                    {
                        MaterialComponentDoc plCmp = new MaterialComponentDoc();
                        ((TransferMaterialComponentDoc)xferCmp).WriteToMatPL(PL, plCmp);
                        _pl.PLDoc.Components.MaterialComponents.Add(plCmp);
                        return true;
                    }
                    if (xferCmp is TransferEquipmentComponentDoc)
                    {
                        EquipmentComponentDoc plCmp = new EquipmentComponentDoc();
                        ((TransferEquipmentComponentDoc)xferCmp).WriteToEquPL(PL, plCmp);
                        _pl.PLDoc.Components.EquipmentComponents.Add(plCmp);
                        return true;
                    }
                    // A transfer component of any other kind cannot be added, and matching stops.
                    return false;
                }
            }
        }

        /// <summary>
        /// Callback for components that differ. It always returns true and leaves the price-list
        /// component as it is.
        /// </summary>
        private bool ModifyComponentInPL(TransferComponentDoc xferCmp, ItemFlags matchResults, bool priceDifference)
        {
            return true;
        }

        /// <summary>
        /// Reads the price-list copy of the estimate item and sends it to the add path or the
        /// compare path.
        /// </summary>
        private ErrorStatus DoLineItem(TransferItemDoc item, EstData estData, string plCode, ref string reason)
        {
            string sel = item.Sel.Trim();
            // Blank or "MISC" selections, activity "F" and items made from components are treated
            // as done without any price-list access.
            if (sel.Length == 0 ||
                sel == "MISC" ||
                item.Act == "F" ||
                item.FromComponent)
            {
                return ErrorStatus.Success;
            }

            TransferItemDoc xfItem = TransferItemDoc.Create();
            // ItemFlags.LinFill asks for the item as the estimate would use it, so that the
            // comparisons in DoItemFound are like with like.
            ErrorStatus status = xfItem.GetFromPLAsUsedInEstimate(_xm8State, estData, _pl, 0, item.Cat, item.Sel, item.Act, ItemFlags.LinFill);

            if (status == ErrorStatus.ReadError || status == ErrorStatus.Failure)
            {
                reason = RS.EWD2_CANT_GET_FROM_PL;
                return status;
            }

            ResetAllAnswers();

            // Any other status, including Success, goes to DoItemFound.
            if (status == ErrorStatus.ItemNotFound)
            {
                return DoItemNotFound(item, xfItem, plCode, ref reason);
            }

            return DoItemFound(item, xfItem, estData, plCode, ref reason);
        }

        /// <summary>
        /// Asks whether to add the item. On Yes it adds missing components first, then the
        /// category, then the item itself. A duplicate item code is resolved by cloning.
        /// </summary>
        private ErrorStatus DoItemNotFound(TransferItemDoc estItem, TransferItemDoc plItem, string plCode, ref string reason)
        {
            bool yes = false;

			string itemCode = _xm8State.Translator.ItemCodeToDisplay(Item.BuildCode(estItem.Cat, estItem.Sel));
			string question = RS.EWD2_DO_YOU_WANT_TO_ADD + " '" + itemCode + "' " + RS.EWD2_TO_THE_PL;
			// AskQuestion takes the lock on Yes, so every edit below runs on the freshly loaded
			// _pl.
			if (!AskQuestion(question, ref reason, out yes))
			{
                return ErrorStatus.Failure;
            }
			if (yes)
			{
				// Cancelling in AddComponentToPL makes MatchInPL fail, and the reason from
				// AskComplexQuestion is passed back.
				if (estItem.Container.Components != null)
                {
                    ComponentListDoc.ComponentMissing componentMissingFunction = new ComponentListDoc.ComponentMissing(AddComponentToPL);
					ComponentListDoc.ComponentDifferent componentDifferentFunction = new ComponentListDoc.ComponentDifferent(ModifyComponentInPL);
					if (!estItem.Container.Components.MatchInPL(_pl.PLDoc.Components, componentMissingFunction, componentDifferentFunction, _pl))
					{
						reason = _reason;
						return ErrorStatus.Failure;
					}
				}
				// An item with an empty category adds no category record.
				if (estItem.Cat.Length > 0)
				{
					InsertReplacePLCategory(estItem.CatDoc);
				}
                if (!InsertPLItem(estItem.Cat, estItem.Sel, estItem, ChangePriceList.AddItemDuplicate))
				{
					return ErrorStatus.Failure;
				}
			}
            return ErrorStatus.Success;
        }

        /// <summary>
        /// Overwrites an existing category with the same code, or appends a new one. Either way a
        /// change is marked.
        /// </summary>
        private void InsertReplacePLCategory(TransferCategoryDoc xferCat)
        {
            CategoryDoc plCat;
            if (_pl.PLDoc.Categories.Get(xferCat.Code, out plCat))
            {
                xferCat.FillPLCat(this.PL, plCat);
            }
            else
            {
                plCat = new CategoryDoc();
                xferCat.FillPLCat(this.PL, plCat);
                _pl.PLDoc.Categories.Add(plCat);
            }
            _changed = true;
        }

        /// <summary>
        /// Used when adding, so an existing item with the same code is kept and the new one is
        /// cloned.
        /// </summary>
        private static DuplicateResolutionAnswer AddItemDuplicate(DuplicateException e)
        {
            return DuplicateResolutionAnswer.Clone;
        }

        /// <summary>
        /// Compares unit, the OPable/taxable attributes and the activities, offering each
        /// difference separately. When anything changed, the item is repriced and written back over
        /// the stored one.
        /// </summary>
        private ErrorStatus DoItemFound(TransferItemDoc estItem, TransferItemDoc plItem, EstData estData, string plCode, ref string reason)
        {
            bool yes = false;
			string itemCode = _xm8State.Translator.ItemCodeToDisplay(Item.BuildCode(estItem.Cat, estItem.Sel));
			
			// Prefix shared by this item's questions, for example "For item 'X': ".
			string task = RS.EWD2_FOR_ITEM + " '" + itemCode + "': ";

			if (estItem.Unit != plItem.Unit)
            {
				string question = task + RS.EWD2_UNIT_DIFFERS_FROM_PL;
    
				if (!AskQuestion(question, ref reason, out yes))
				{
					return ErrorStatus.Failure;
				}
				if (yes)
				{
					plItem.Unit = estItem.Unit;
					this._changed = true;
				}
			}
			if (estItem.OPable != plItem.OPable
				|| estItem.Taxable != plItem.Taxable)
			{
				string question = task + RS.EWD2_PRICE_ATTR_DIFFER_FROM_PL;

				if (!AskQuestion(question, ref reason, out yes))
				{
					return ErrorStatus.Failure;
				}
				if (yes)
				{
					// The estimate's OPable value is written to RawOPable.
					plItem.RawOPable = estItem.OPable;
					plItem.Taxable = estItem.Taxable;
					_changed = true;
				}
			}
			if (!DoActivities(estItem, plItem, plCode, ref reason))
			{
				return ErrorStatus.Failure;
			}
			// _changed may also have been set by DoActivities. Repricing uses the estimate's
			// unit-price decimal places, and the labor burden is recomputed against _pl.
			if (_changed)
			{
				plItem.RepriceFromComponents(estData.QuickLookup.UnitPriceDecPlaces);
				plItem.RecomputeLabBur(_pl);
				ItemDoc itemDoc;
				// The item is written back only if it is still found, and it goes under its
				// existing parent header.
				if (_pl.GetItem(plItem.Cat, plItem.Sel, out itemDoc))
				{
					HeaderDoc headerDoc;
					itemDoc.GetParentHeader(out headerDoc);
					DuplicateResolution duplicateResolutionFunction = new DuplicateResolution(ChangePriceList.DuplicateItem);
					plItem.PutToPL(_pl, headerDoc, duplicateResolutionFunction);
				}
			}
			return ErrorStatus.Success;
		}

		/// <summary>
		/// Used when updating, so the stored item is replaced by the edited one.
		/// </summary>
		private static DuplicateResolutionAnswer DuplicateItem(DuplicateException e)
        {
            return DuplicateResolutionAnswer.Replace;
        }

        /// <summary>
        /// Checks one activity code. It returns false only when a Yes answer could not get the
        /// lock.
        /// </summary>
        private bool DoActivity(string act, TransferItemDoc estItem, TransferItemDoc plItem, string plCode, ref string reason)
        {
            TransferItemActivityDoc estItemAct = estItem.FindActivity(act);
            if (estItemAct != null)
            {
                // An estimate activity with exactly one assembly is left alone.
                if (estItemAct.ItemAssemblies.Count == 1)
                {
                    return true;
                }
            }
            TransferItemActivityDoc plItemAct = plItem.FindActivity(act);

            string itemCode = Item.BuildCode(estItem.Cat, estItem.Sel);

			itemCode = _xm8State.Translator.ItemCodeToDisplay(itemCode);


            // An activity present only in the price list, or one in the estimate that is all zero,
            // is left as it is.
            if (estItemAct != null || plItemAct != null)
            {
                if (estItemAct != null && !estItemAct.AllZero && plItemAct == null)
                {
                    bool yes = false;
                    string question = RS.EWD2_ACTIVITY + " '" + act + "' " + RS.EWD2_NOT_IN_PL_FOR_ITEM + " '" + itemCode + "'.  " + RS.EWD2_ADD_ACT_TO_PL_ITEM;
    
                    if (!AskQuestion(question, ref reason, out yes))
                    {
                        return false;
                    }
                    if (yes)
                    {
                        plItem.ItemActivities.AddFromOtherContainer(estItemAct);
                        this._changed = true;
                    }
                }
                else if (estItemAct != null && plItemAct != null)
                {
							// Compares with LinCompare flags and the item's homeowner setting; any
							// result other than MatchOK counts as a difference.
							ItemFlags flags = ItemFlags.LinCompare;
					ItemFlags failures = estItemAct.Match(plItemAct, flags, estItem.Homeowner);
					if (failures != ItemFlags.MatchOK)
					{
						bool yes = false;
						string question = RS.EWD2_ACTIVITY + " '" + act + "' " + RS.EWD2_DIFFERENT_IN_PL_FOR_ITEM + " '" + itemCode + "'.  " + RS.EWD2_REPLACE_ACT_IN_PL;
                        if (!AskQuestion(question, ref reason, out yes))
                        {
                            return false;
                        }
                        if (yes)
                        {
                            // The replacement removes the price-list activity and copies the
                            // estimate's in its place.
                            plItem.ItemActivities.Remove(act);
                            plItem.ItemActivities.AddFromOtherContainer(estItemAct);
                            this._changed = true;
                        }
                    }
                }
            }
			return true;
		}

		/// <summary>
		/// Chooses which activities to check from the item's activity code. "&amp;" checks "+" then
		/// "-", "+" or "-" checks that one, and any other code checks itself. The first failure
		/// stops the rest.
		/// </summary>
		private bool DoActivities(TransferItemDoc estItem, TransferItemDoc plItem, string plCode, ref string reason)
		{
			// Makes sure the activity list exists before activities are looked up or added.
			if (plItem.ItemActivities == null)
			{
				plItem.SetActList();
			}
			bool toSiteDone = estItem.Act == "&";
			bool AmDone = false;
			if (toSiteDone || estItem.Act == "+")
			{
				AmDone = true;
				if (!DoActivity("+", estItem, plItem, plCode, ref reason))
				{
					return false;
				}
			}
			if (toSiteDone || estItem.Act == "-")
			{
				AmDone = true;
				if (!DoActivity("-", estItem, plItem, plCode, ref reason))
				{
					return false;
				}
			}
			// AmDone is true once "+" or "-" has been handled, so the item's own code is then not
			// checked again.
			if (!AmDone && !DoActivity(estItem.Act, estItem, plItem, plCode, ref reason))
			{
				return false;
			}
			return true;
		}
	}
}
