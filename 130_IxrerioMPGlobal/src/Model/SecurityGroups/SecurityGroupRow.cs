/*
 * Holds one security group as a list row with five text values: the raw code and its display form,
 * a yes/no System text, and the raw description and its display form. Each setter stores a new
 * value and calls OnChange with its column name only when the value really differs, so assigning
 * the same text again sends no change notice. GetColVal reads each value by its column name, and
 * only the Code column makes up the row's key.
 */
using System;
using Core.Data;
using Core.Data.Res;
using Core.Sys;

namespace Ixrerio.MP.Global.Model.SecurityGroups
{
    public class SecurityGroupRow : SmartListRow
    {
        /// <summary>
        /// These strings name the values in GetColVal and OnChange. The model's SmartListColumn
        /// definitions must use the same text, or a column will find no value.
        /// </summary>
        internal const String CODE_DISP_COL = "CodeDisplay";
        internal const String CODE_COL = "Code";
        /// <summary>
        /// Holds text rather than a flag: SecurityGroupSLModel fills it with RS.CORE_DATA_YES or
        /// RS.CORE_DATA_NO, and DeleteRows compares it with the yes text.
        /// </summary>
        internal const String SYSTEM_COL = "System";
        internal const String DESCRIPTION_COL = "Description";
        internal const String DESCRIPTION_DISP_COL = "DescriptionDisplay";

        private String _codeDisplay;
        private String _code;
        private String _system;
        private String _description;
        private String _descriptionDisplay;

        [CanBeNull] public string CodeDisplay
        {
            get { return _codeDisplay; }
            set
            {
                // String != compares content, so setting an equal string is a no-op and fires no
                // OnChange.
                if (value != _codeDisplay)
                {
                    _codeDisplay = value;
                    OnChange(CODE_DISP_COL);
                }
            }
        }

        [CanBeNull] public string Code
        {
            get { return _code; }
            set
            {
                if (value != _code)
                {
                    _code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        [CanBeNull] public string System
        {
            get { return _system; }
            set
            {
                if (value != _system)
                {
                    _system = value;
                    OnChange(SYSTEM_COL);
                }
            }
        }

        [CanBeNull] public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnChange(DESCRIPTION_COL);
                }
            }
        }

        [CanBeNull] public string DescriptionDisplay
        {
            get { return _descriptionDisplay; }
            set
            {
                if (value != _descriptionDisplay)
                {
                    _descriptionDisplay = value;
                    OnChange(DESCRIPTION_DISP_COL);
                }
            }
        }

        /// <summary>
        /// Fields are set directly, so building a row raises no change notices; any argument may be
        /// null.
        /// </summary>
        public SecurityGroupRow([CanBeNull] String code, [CanBeNull] String codeDisplay, [CanBeNull] String system, [CanBeNull] String description, [CanBeNull] String descriptionDisplay)
        {
            _code = code;
            _codeDisplay = codeDisplay;
            _system = system;
            _description = description;
            _descriptionDisplay = descriptionDisplay;
        }

        /// <summary>
        /// An unknown name such as "Profile" falls through the switch and throws ArgumentException
        /// naming the parameter.
        /// </summary>
        public override object GetColVal(String columnName)
        {
            switch (columnName)
            {
                case CODE_COL: return Code;
                case CODE_DISP_COL: return CodeDisplay;
                case SYSTEM_COL: return System;
                case DESCRIPTION_COL: return Description;
                case DESCRIPTION_DISP_COL: return DescriptionDisplay;
            }
            throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }

        /// <summary>
        /// The key is the Code alone, so two rows with the same code share a key; GetSecurityGroups
        /// keeps only the first item for each code.
        /// </summary>
        public override string[] ColumnKeys { get { return _keyColumns; } }
        private static readonly string[] _keyColumns = new[] { CODE_COL };
    }
}
