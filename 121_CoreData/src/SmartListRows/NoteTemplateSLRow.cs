using System;
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Data.SmartListRows
{
    [DataContract]
    public class NoteTemplateSLRow : SmartListRow
    {
        /// <summary>
        /// The Code column name.
        /// </summary>
        public const string CODE_COL = "Code";

        /// <summary>
        /// The Note column name.
        /// </summary>
        public const string NOTE_COL = "Note";

        /// <summary>
        /// The NoteAsText column name.
        /// </summary>
        public const string NOTE_AS_TEXT_COL = "NoteAsText";

        /// <summary>
        /// The Code of the NoteTemplate.
        /// </summary>
        [NotNull]
        private string _code;

        /// <summary>
        /// The Note of the NoteTemplate.
        /// </summary>
        [NotNull]
        private string _note;

        /// <summary>
        /// The NoteAsText of the NoteTemplate.
        /// </summary>
        [NotNull]
        private string _noteAsText;

        /// <summary>
        /// The list of column names that form the Primary Key of this class.
        /// </summary>
        private readonly string[] _keyColumns = { CODE_COL };


        /// <summary>
        /// All three values are required; CreateEmptyInstance supplies empty strings when a blank
        /// row is needed.
        /// </summary>
        public NoteTemplateSLRow([NotNull] string code, [NotNull] string note, [NotNull] string noteAsText)
        {
            _code = code;
            _note = note;
            _noteAsText = noteAsText;
        }

        public static NoteTemplateSLRow CreateEmptyInstance()
        {
            return new NoteTemplateSLRow(string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        ///     Gets or sets the code number of the NoteTemplate.
        /// </summary>
        /// <value>The code number of the NoteTemplate.</value>
        [DataMember, NotNull]
        public string Code
        {
            get { return _code; }
            set
            {
                // OnChange is raised only when the value actually differs, so assigning the same
                // code again does not mark the row changed.
                if (value != _code)
                {
                    _code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the note of the NoteTemplate.
        /// </summary>
        /// <value>The note of the NoteTemplate.</value>
        [DataMember, NotNull]
        public string Note
        {
            get { return _note; }
            set
            {
                // Same rule as Code: an unchanged note raises no change notification.
                if (value != _note)
                {
                    _note = value;
                    OnChange(NOTE_COL);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the note of the NoteTemplate, stored as plain text. This can be used for localization purposes.
        /// </summary>
        /// <value>The NoteAsText of the NoteTemplate.</value>
        [DataMember, NotNull]
        public string NoteAsText
        {
            get { return _noteAsText; }
            set
            {
                // Same rule as Code: an unchanged plain-text note raises no change notification.
                if (value != _noteAsText)
                {
                    _noteAsText = value;
                    OnChange(NOTE_AS_TEXT_COL);
                }
            }
        }

        /// <summary>
        /// Used for looking up the existing row by its original primary key,
        /// when deciding whether to save this as an insert or update.
        /// </summary>
        /// <value>Original code of the NoteTemplate</value>
        [CanBeNull]
        public string OrigCode { get; set; }

        /// <summary>
        /// Only the three declared column names are accepted; any other name, including null,
        /// throws ArgumentException rather than returning null.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL:
                    return Code;
                case NOTE_COL:
                    return Note;
                case NOTE_AS_TEXT_COL:
                    return NoteAsText;

                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// Code alone forms the key; if Code changes after loading, OrigCode is what finds the
        /// stored row.
        /// </summary>
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
    }
}
