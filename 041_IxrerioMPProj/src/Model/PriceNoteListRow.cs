/*
 * One row of the price note list, wrapping a single note string that is both its only column and
 * its only key column. Setting Note raises a change notice for NOTE_COL only when the value
 * differs. GetColVal serves NOTE_COL and throws ArgumentException for any other name.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model
{
    public class PriceNoteListRow : SmartListRow
    {
        #region Constructors
        public PriceNoteListRow([NotNull]string note)
        {
            _note = note;
        } //-* End PriceNoteListRow
        #endregion

        #region Column Definition
        internal const string NOTE_COL = "Note";

        #endregion

        #region Properties

        [NotNull]
        private string _note;

        [NotNull]
        public string Note
        {
            get { return _note; }
            set
            {
                // Assigning an equal string raises no OnChange, so repeated updates with the same
                // text do not notify.
                if (value != _note)
                {
                    _note = value;
                    OnChange(NOTE_COL);
                }
            }
        }
        #endregion

        #region Override methods

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NOTE_COL:
                    return Note;
                default:
                    // Any column name other than NOTE_COL is treated as a caller error rather than
                    // returning null.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// This one static array is shared by every row, so changing its contents would change the
        /// key columns of all rows.
        /// </summary>
        private static readonly string[] _keyColumns = new[] { NOTE_COL };


        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
        #endregion
    }
}
