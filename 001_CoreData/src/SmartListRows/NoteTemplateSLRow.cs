/*
 * Holds one note template row, a code plus the note in two forms, on top of the shared-or-personal
 * row base. Each property raises a change notification only when its value actually changes.
 */
namespace Core.Data.SmartListRows
{
    using Jalterel.Core.Project;

    using System.Runtime.Serialization;
    using Jalterel.Core.Collections;
    using Jalterel.Core.ResourceStrings;
    using Core.Sys.NoRes;

    /// <summary>Represent a note in the note template list</summary>
    [DataContract]
    public class NoteTemplateSLRow : SharedOrPersonalSmartlistRow
    {
        [NotNull]
        private string _code;
        [NotNull]
        private string _note;
        [NotNull]
        private string _noteAsText;
        /// <summary>
        /// The columns that identify a note template row.
        /// </summary>
        private readonly string[] _keyColumns = { "Code" };

        [DataMember, NotNull]
        public string Code
        {
            get { return _code; }
            set
            {
                // An ordinal string comparison skips the notification when the same text is
                // assigned again; Note and NoteAsText use the same guard.
                if (value != _code)
                {
                    _code = value;
                    OnChange("Code");
                }
            }
        }

        [DataMember, NotNull]
        public string Note
        {
            get { return _note; }
            set
            {
                if (value != _note)
                {
                    _note = value;
                    OnChange("Note");
                }
            }
        }

        [DataMember, NotNull]
        public string NoteAsText
        {
            get { return _noteAsText; }
            set
            {
                if (value != _noteAsText)
                {
                    _noteAsText = value;
                    OnChange("NoteAsText");
                }
            }
        }

        /// <summary>
        /// Answers the Code key column; other names go to the base row.
        /// </summary>
        public override object GetColumnValue(string columnName)
        {
            // Only "Code" is answered here. Any other name goes to
            // SharedOrPersonalSmartlistRow.GetColumnValue, which answers IsSharedString, Instance
            // and Xid and throws ArgumentException for the rest, including "Note".
            return columnName == "Code" ? Code : base.GetColumnValue(columnName);
        }

        public override string[] ColumnKeys
        {
            // Returns the same array instance every time, so a caller that writes into it changes
            // the key columns for this row.
            get { return _keyColumns; }
        }
    }
}
