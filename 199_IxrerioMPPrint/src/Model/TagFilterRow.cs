/*
 * Holds one saved tag filter's code and description as a list row. The smart-list base class reads
 * the values by column key. The setters raise a change notice only when the value really differs.
 * The constructor assigns the fields directly, so building a row raises no notices.
 */
using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Print.Model
{
    public class TagFilterRow : SmartListRow
    {
        public const string CODE_COL = "Code";
        public const string DESC_COL = "Desc";

        private string _code;
        private string _desc;

        /// <summary>
        /// ColumnKeys returns this one static array as it is, so every row shares it. Its entries
        /// are the only keys that GetColVal accepts.
        /// </summary>
        private static readonly string[] _keyColumns =
		{
			CODE_COL,
			DESC_COL
		};

        [DataMember]
        [CanBeNull]
        public string Code
        {
            get { return _code; }
            set
            {
                if (value == _code) return;
                _code = value;
                OnChange(CODE_COL);
            }
        }

        [DataMember]
        public string Desc
        {
            get { return _desc; }
            set
            {
                if (value == _desc) return;
                _desc = value;
                OnChange(DESC_COL);
            }
        }

        public TagFilterRow([CanBeNull]string code, [CanBeNull]string desc)
        {
            _code = code;
            _desc = desc;
        }

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL:
                    return Code;
                case DESC_COL:
                    return Desc;
                default:
                    // Any other key throws here instead of returning null. A null key also lands
                    // here, because it matches no case.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
    }
}
