using System;
using Core.Data;
using Core.Sys;
using System.Runtime.Serialization;

namespace Ixrerio.Data.SmartListRows
{
	/// <summary>
	/// Xfr note template smart list row
	/// </summary>
    [DataContract]
	public class XfrNoteTemplateSLRow : SmartListRow
	{
		public const string CODE_COL = "Code";
		public const string NOTE_COL = "Note";
		public const string TEXT_COL = "Text";
		/// <summary>
		/// Code alone is the key, so two templates with the same code count as the same row.
		/// </summary>
		private static readonly string[] _keyColumns = new[] {CODE_COL};

		/// <summary>Code on this row.</summary>
		[NotNull]
		private string _code;

		/// <summary>Note on this row.</summary>
		[NotNull]
		private string _note;

		/// <summary>TEXT of this row.</summary>
		[NotNull]
		private string _text;

		/// <summary>ctor.</summary>
		public XfrNoteTemplateSLRow ([NotNull]string code, [NotNull]string note, [NotNull]string text)
		{
			_code = code;
			_note = note;
			_text = text;
		}
		
		/// <summary>Code for the xfr note template</summary>
		/// <seealso cref="SmartListRow.OnChange"/>
		[DataMember, NotNull]
		public string Code
		{
			get { return _code;	}
			set
			{
				// OnChange fires only when the code actually differs; the comparison is ordinal
				// and case-sensitive.
				if (value != _code)
				{
					_code = value;
					OnChange (CODE_COL);
				}
			}
		}

		/// <summary>Note for the xfr note template</summary>
		[NotNull, DataMember]
		public string Note
		{
			get { return _note; }
			set
			{
				if (value != _note)
				{
					_note = value;
					OnChange (NOTE_COL);
				}
			}
		}

		/// <summary>Text for the xfr note template</summary>
		[DataMember, NotNull]
		public string Text
		{
			get { return _text; }
			set
			{
				if (value != _text)
				{
					_text = value;
					OnChange (TEXT_COL);
				}
			}
		}

		/// <summary>Enable rows to be selectable.</summary>
		public override object GetColVal (string columnName)
		{
			// Each case returns the property for its column; the strings are never replaced with
			// "" on null.
			switch (columnName)
			{
				case CODE_COL:
					return Code;

				case NOTE_COL:
					return Note;

				case TEXT_COL:
					return Text;

				default:
					// Unknown column names throw, so callers must use CODE_COL, NOTE_COL or
					// TEXT_COL.
					throw new ArgumentException (string.Format ("Invalid column name: {0}", columnName), "columnName");
			}
		}

		/// <summary>Return the name of the key columns.</summary>
		/// <returns>For derived classes use a static readonly backing field as the return value. Never construct a new array on every call.</returns>
		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}
	}
}
