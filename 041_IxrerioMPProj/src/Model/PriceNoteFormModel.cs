/*
 * Holds the text of one price note while it is added or edited in a dialog, and keeps the starting
 * text so validation can tell an unchanged note from a changed one. Text assigned through Note is
 * upper-cased. GetTitle picks the add or edit title from whether the current note is empty.
 * IsNoteValid reports through a callback: an error message, or an empty string when the note is
 * acceptable. It queries the table asynchronously only when the note is non-empty and changed.
 */
using System;
namespace Ixrerio.MP.Proj.Model
{
    using Core.Interface.ITables;
    using Core.Sys;
    using Ixrerio.Data.Res;

    public class PriceNoteFormModel : IModel
    {
        #region Constructors
        /// <summary>
        /// The note given here is both the starting value and the baseline for IsNoteValid; an
        /// empty note means add mode. It is stored without the upper-casing the Note setter
        /// applies.
        /// </summary>
        public PriceNoteFormModel(IProfileLists priceNoteTable, string note)
        {
            _priceNoteTable = priceNoteTable;
            _note = note;
            _oldnote = note;
        } //-* End PriceNoteFormModel
        #endregion

        #region Private Members
        private readonly string _oldnote;
        private readonly IProfileLists _priceNoteTable;
        private string _note = string.Empty;
        #endregion

        #region Properties
        public string Note
        {
            get { return _note; }
            set
            {
                //use upper case letters only
                _note = value == null ? null : value.ToUpper();
            }
        }

        public bool DialogAccepted
        {
            get;
            internal set;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Is the note a new one or updating an existing one
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            // This checks the current _note, not the starting one, so the title follows whatever
            // has been assigned to Note since construction.
            return String.IsNullOrEmpty(_note)
                       ? RS.EWD2_ADD_PRICE_NOTE
                       : RS.EWD2_EDIT_PRICE_NOTE;
        }

        public void IsNoteValid(Action<string> OnCheckValidComplete)
        {
            // A null note counts as empty too, since the setter keeps null as null rather than
            // upper-casing it.
            if (string.IsNullOrEmpty(_note))
            {
                OnCheckValidComplete(RS.EWD2_PRICE_NOTE_EMPTY);
                return;
            }
            // An unchanged note skips the existence check, so saving an edit without changes is
            // not rejected as a duplicate of itself.
            if (_oldnote == _note)
            {
                OnCheckValidComplete(string.Empty);
                return;
            }
            // The callback may run later than this method returns, so callers must wait for it
            // before acting on the result.
            _priceNoteTable.ItemExistsAsync(_note, ProfileListType.PriceNotes, (existed) =>
            {
                OnCheckValidComplete(existed ? RS.EWD2_PRICE_NOTE_ALREADY_EXISTS : String.Empty);
            });
        }
        #endregion
    }
}
