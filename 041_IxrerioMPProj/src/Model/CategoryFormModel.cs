/*
 * Backs a category dialog by holding a working TransferCategoryDoc copy and exposing its fields
 * through display-translating properties, percentage caps and mode-driven enable flags. The
 * project subclass fills the copy and fixes the mode to View, and it keeps the base SaveChanges,
 * which writes nothing. The price-list subclass takes its mode from the caller. Its SaveChanges
 * locks the price list exclusively, loads it, adds or updates the category in the loaded document,
 * writes the whole document back and releases the lock in a finally block. SaveChanges does not
 * call IsCodeValid, so validating the code is a separate step.
 */
using System;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Shared model for the category dialog; subclasses decide how the working copy is filled, what
    /// the title says and whether saving does anything.
    /// </summary>
    public abstract class CategoryFormModel : IModel
    {
        #region "Enums"
        public enum CategoryFormMode : int
        {
            Add,
            Edit,
            View
        }
        #endregion

        #region "Class Variables"
        /// <summary>
        /// Set by each shown subclass constructor; if it were left unset it would default to Add,
        /// the enum's zero value.
        /// </summary>
        protected CategoryFormMode _mode;
        protected IXm8State _xm8State;
        /// <summary>
        /// Created by the field initializer, so it already exists when subclass constructor bodies
        /// fill it from a project or price-list category.
        /// </summary>
        protected TransferCategoryDoc _catDoc = new TransferCategoryDoc();
        #endregion   

        #region "Class Properties"       
        public string DispCatCode { get { return _xm8State.Translator.CatCodeToDisplay(_catDoc.Code); } set { _catDoc.Code = _xm8State.Translator.CatCodeFromDisplay(value); } }
        /// <summary>
        /// The description is translated using the current code, so when filling the form
        /// DispCatCode should be set before DispCatDesc or the wrong code is used for the
        /// translation.
        /// </summary>
        public string DispCatDesc { get { return _xm8State.Translator.CatDescToDisplay(_catDoc.Code, _catDoc.Desc); } set { _catDoc.Desc = _xm8State.Translator.CatDescFromDisplay(_catDoc.Code, value); } }
        public int LabDistPercent { get { return _catDoc.LabDist; } set { _catDoc.LabDist = value; } }
        public int MatDistPercent { get { return _catDoc.MatDist; } set { _catDoc.MatDist = value; } }
        public int EquDistPercent { get { return _catDoc.EquDist; } set { _catDoc.EquDist = value; } }
        /// <summary>
        /// Derived from the other three shares on every read and has no setter, so it changes
        /// whenever labor, material or equipment changes.
        /// </summary>
        public int MktDistPercent { get { return Calculate.CatMktDistPercent(_catDoc.LabDist, _catDoc.MatDist, _catDoc.EquDist); } }
        public bool Taxable { get { return _catDoc.Taxable; } set { _catDoc.Taxable = value; } }
        public bool OPAble { get { return _catDoc.OPable; } set { _catDoc.OPable = value; } }
        public bool ShowPrefix { get { return _catDoc.ShowPrefix; } set { _catDoc.ShowPrefix = value; } }
        public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// Each cap is what remains of 100 after the other two shares, so the three editable shares
        /// cannot add past 100; e.g. material 30 and equipment 20 give a labor cap of 50. If the
        /// other two already exceed 100 the cap goes negative.
        /// </summary>
        public double MaxLabPercent
        {
            get { return 100 - (MatDistPercent + EquDistPercent); }
        }
        public double MaxMatPercent
        {
            get { return 100 - (LabDistPercent + EquDistPercent); }
        }
        public double MaxEquPercent
        {
            get { return 100 - (LabDistPercent + MatDistPercent); }
        }
        /// <summary>
        /// The code is the category's key, so it can only be typed while adding; editing and
        /// viewing keep the existing code.
        /// </summary>
        public bool IsCodeEnabled { get { return _mode == CategoryFormMode.Add; } }
        public bool AreAllOtherEnabled { get { return _mode != CategoryFormMode.View; } }
        public bool IsOKVisible { get { return _mode != CategoryFormMode.View; } }
        #endregion

        #region "Constructors"
        protected CategoryFormModel(IXm8State xm8State)
        {
            _xm8State = xm8State;
        }
        #endregion

        #region "Class Methods"
        public abstract string GetTitle(string existingTitle);
        public string GetCancelButtonText(string existingText)
        {
            // In View mode there is nothing to cancel, so the cancel button is relabelled as a
            // close button; other modes keep the caller's text.
            if (_mode == CategoryFormMode.View)
            {
                return RS.EWD2_CLOSE;
            }
            return existingText;
        }

        /// <summary>
        /// The base save reports failure with no reason and a non-serious flag; the view-only
        /// project model relies on this.
        /// </summary>
        public virtual bool SaveChanges(out string reason, out bool serious)
        {
            reason = null;
            serious = false;
            return false;
        }

        /// <summary>
        /// Checks the stored code, not its display form. firstOffense is the index of the first bad
        /// character, or the code's length when the code is valid or empty. E.g. "AB C" stops at
        /// index 2 with the no-spaces reason.
        /// </summary>
        public bool IsCodeValid(out int firstOffense, out string reason)
        {
            string code = _catDoc.Code;
            int length = code.Length;
            firstOffense = length;
            reason = "";
            if (code.Length == 0)
            {
                reason = RS.EWD2_CAT_CANT_BE_EMPTY;
                return false;
            }
            for (int i = 0; i < length; i++)
            {
                if (char.IsWhiteSpace(code, i))
                {
                    reason = RS.EWD2_CAT_CANT_HAVE_SPACES;
                    firstOffense = i;
                    return false;
                }
                // Only letters must be upper case; digits and punctuation pass, so "A1-B" is valid
                // while "A1b" fails at index 2.
                if (char.IsLetter(code, i) && (!char.IsUpper(code, i)))
                {
                    reason = RS.EWD2_CAT_CANT_HAVE_LOWER_CASE;
                    firstOffense = i;
                    return false;
                }
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Shows a project category read-only; the mode is always View and the base SaveChanges is
    /// kept.
    /// </summary>
    public class ProjCategoryFormModel : CategoryFormModel
    {
        #region "Constructors"
        public ProjCategoryFormModel(Ixrerio.Data.ProjDoc.CategoryDoc catDoc, IXm8State xm8State) : base(xm8State)
        {
            _catDoc.FillFromProjCat(catDoc);
            _mode = CategoryFormMode.View;
        }
        #endregion

        #region "Class Methods"
        public override string GetTitle(string existingTitle)
        {
            return RS.PROJ_UI_VIEW_CAT_INFO;
        }
        #endregion
    }

    public class PLCategoryFormModel : CategoryFormModel
    {
        #region "Delegates"
        public delegate PLDoc LockPLDelegate(out string reason);
        #endregion

        #region "Class Variables"
        /// <summary>
        /// Identifies the price list to lock, read and write through _plTable.
        /// </summary>
        string _plCode;
        IPriceList _plTable;
        /// <summary>
        /// True only while this instance holds the price-list lock, so LockPL does not lock twice
        /// and UnlockPL releases only a lock it took.
        /// </summary>
        bool _locked;
        #endregion

        #region "Class Properties"
        /// <summary>
        /// The price list loaded under the lock; it is cleared before each lock attempt and set
        /// only after both the lock and the read succeed.
        /// </summary>
        public PriceList PL { get; private set; }
        #endregion

        #region "Constructors"
        public PLCategoryFormModel(Ixrerio.Data.PLDoc.CategoryDoc catDoc, CategoryFormMode mode, string plCode, IPriceList plTable, IXm8State xm8State)
            : base(xm8State)
        {
            _catDoc.FillFromPLCat(catDoc);
            _mode = mode;
            _plCode = plCode;
            _plTable = plTable;
        }

        #endregion

        #region "Class Methods"
        public override string GetTitle(string existingTitle)
        {
            string modeText = "";
            switch (_mode)
            {
                case CategoryFormMode.Add:
                    modeText = RS.EWD2_ADD;
                    break;
                case CategoryFormMode.Edit:
                    modeText = RS.EWD2_EDIT;
                    break;
                case CategoryFormMode.View:
                    modeText = RS.EWD2_VIEW;
                    break;
            }
            return modeText + " " + RS.EWD2_PL_CATEGORY;
        }

        /// <summary>
        /// Failures the user can correct (duplicate or missing category) come back with serious
        /// false; failures to lock, read or write the price list come back with serious true.
        /// </summary>
        public override bool SaveChanges(out string reason, out bool serious)
        {
            if (!LockPL(out reason, out serious))
            {
                return false;
            }
            try
            {
                Ixrerio.Data.PLDoc.CategoryDoc catDoc;
                if (_mode == CategoryFormMode.Add)
                {
                    try
                    {
                        catDoc = new Ixrerio.Data.PLDoc.CategoryDoc();
                        // A new category is filled without a price list, while an edit below
                        // passes the loaded one.
                        _catDoc.FillPLCat(null, catDoc);
                        PL.PLDoc.Categories.Add(catDoc);
                    }
                    catch (DuplicateException)
                    {
                        serious = false;
                        reason = RS.EWD2_CAT_ALREADY_EXISTS;
                        return false;
                    }
                }
                else if (_mode == CategoryFormMode.Edit)
                {
                    // The category is looked up by code in the freshly loaded list, so it fails if
                    // the category is no longer in that list.
                    if (!PL.PLDoc.Categories.Get(_catDoc.Code, out catDoc))
                    {
                        serious = false;
                        reason = RS.EWD2_CANT_FIND_CAT;
                        return false;
                    }
                    _catDoc.FillPLCat(PL, catDoc);
                }
                // The whole price-list document, not only the category, is written back under the
                // lock.
                if (!_plTable.AddOrUpdateDoc(true, _plCode, PL.PLDoc))
                {
                    serious = true;
                    reason = RS.EWD2_CANT_WRITE_PL;
                    return false;
                }
                return true;
            }
            finally
            {
                // Runs on every exit from the try block, including the early returns, so a save
                // never leaves the price list locked.
                UnlockPL();
            }
        }

        /// <summary>
        /// When the lock is already held it returns success without reloading, so PL keeps whatever
        /// was loaded earlier.
        /// </summary>
        bool LockPL(out string reason, out bool serious)
        {
            if (!_locked)
            {
                if (_plTable == null)
                {
                    serious = false;
                    reason = RS.EWD2_CANT_LOCK_PL;
                    return false;
                }
                PL = null;
                string[] usedBy;
                // On failure usedBy lists the current holders, and they are joined into the
                // message.
                _locked = _plTable.Lock(_plCode, LockTypeEnum.Exclusive, null, out usedBy);
                if (!_locked)
                {
                    serious = true;
                    reason = RS.EWD2_ALREADY_IN_USE(string.Join(", ", usedBy));
                    // The in-use message is built first and then wrapped in the cannot-lock
                    // message, so the user sees both.
                    reason = RS.EWD2_CANT_LOCK_PL_REASON(reason);
                    return false;
                }
                PLDoc plDoc;
                if (!_plTable.SelectDoc(_plCode, out plDoc, out reason))
                {
                    // The document could not be read, so the lock is released rather than held
                    // with no PL loaded.
                    UnlockPL();
                    serious = true;
                    reason = RS.EWD2_CANT_OPEN_PL_REASON(reason);
                    return false;
                }
                PL = new PriceList(plDoc);
            }
            reason = null;
            serious = false;
            return true;
        }

        /// <summary>
        /// Does nothing when no lock is held, so calling it twice or after a failed lock is
        /// harmless.
        /// </summary>
        void UnlockPL()
        {
            if (_locked)
            {
                _plTable.Unlock(_plCode);
                _locked = false;
            }
        }
        #endregion
    }
}
