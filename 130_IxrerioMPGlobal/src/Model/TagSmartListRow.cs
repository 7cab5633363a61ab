/*
 * Holds one tag as a list row: its display code, type text, choices text and a system flag, plus
 * the Tag object it shows. Each setter calls OnChange with its column name only when the value
 * changes. GetColVal reads values by column name, and a row's key is the code followed by the
 * type.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.Global.Model
{
    public class TagSmartListRow : SmartListRow
    {
        /// <summary>
        /// These names must match the SmartListColumn names in TagSmartListModel.InitColumns and
        /// the cases in GetColVal.
        /// </summary>
        internal const String CODE_COL = "TagCode";
        internal const String TYPE_COL = "TagType";
        internal const String SYSTEM_COL = "SystemTag";
        internal const String CHOICES_COL = "TagChoices";

        private String _tagCode;
        private String _tagType;
        private String _tagChoices;
        private Boolean _systemTag;

        /// <summary>
        /// Fields are set directly, so a new row raises no change notices.
        /// </summary>
        public TagSmartListRow(String tagCode, String tagType, String tagChoices, Boolean systemTag)
        {
            _tagCode = tagCode;
            _tagType = tagType;
            _systemTag = systemTag;
            _tagChoices = tagChoices;
        }

        /// <summary>
        /// TagSmartListModel sets this when a tag is renamed and compares it with the old selected
        /// code to find the row.
        /// </summary>
        public String TagCode
        {
            get { return _tagCode; }
            set
            {
                if (value != _tagCode)
                {
                    _tagCode = value;
                    OnChange(CODE_COL);
                }
            }
        }

        public String TagType
        {
            get { return _tagType; }
            set
            {
                if (value != _tagType)
                {
                    _tagType = value;
                    OnChange(TYPE_COL);
                }
            }
        }

        /// <summary>
        /// Holds the text from Tag.ChoicesToDisplayString, not the list of choices.
        /// </summary>
        public String TagChoices
        {
            get { return _tagChoices; }
            set
            {
                if (value != _tagChoices)
                {
                    _tagChoices = value;
                    OnChange(CHOICES_COL);
                }
            }
        }

        public Boolean SystemTag
        {
            get { return _systemTag; }
            set
            {
                if (value != _systemTag)
                {
                    _systemTag = value;
                    OnChange(SYSTEM_COL);
                }
            }
        }

        /// <summary>
        /// The stored tag the row shows (its previous entries among them); the tag material editor reads it.
        /// </summary>
        public Tag Tag { get; set; }

        /// <summary>
        /// SystemTag comes back as a boxed Boolean, the other values as strings; an unknown name
        /// throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case CODE_COL: return TagCode;
                case TYPE_COL: return TagType;
                case SYSTEM_COL: return SystemTag;
                case CHOICES_COL: return TagChoices;
            }
            throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
        /// <summary>
        /// Key order matters: TagSmartListModel.EditSelectedTag reads element 0 of a key as the tag
        /// code.
        /// </summary>
        private static readonly string[] _keyColumns = new[] { CODE_COL, TYPE_COL };
    }
}
