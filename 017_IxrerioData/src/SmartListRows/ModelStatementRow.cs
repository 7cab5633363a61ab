/*
 * Defines a list row for a model statement with a name, a profile and a profile code, and exposes
 * Name in upper case. Setters store the raw values and call OnChange with their column constant
 * only on a change. GetColVal reads through the properties. Profile, then Name, form the key
 * columns, with Name at index 1 as NAME_KEY_INDEX records.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Row object is created via reflection")]
    public class ModelStatementRow :
        SmartListRow,
        IPagedSmartListRow
    {
        public ModelStatementRow([NotNull] string name, [NotNull] string profile, [NotNull] string profileCode)
        {
            _name = name;
            _profile = profile;
            _profileCode = profileCode;
        }

        /// <summary>
        /// Builds a row whose three fields are empty strings.
        /// </summary>
        public static ModelStatementRow CreateEmptyInstance()
        {
            return new ModelStatementRow
            (
                "",
                "",
                ""
            );
        }

        /// <summary>Name key column index.</summary>
        public const int NAME_KEY_INDEX = 1;

        #region Properties

        public const string NAME_COL = "Name";

        [NotNull, DataMember]
        public string Name
        {
            // Never returns null: a null field gives "", and otherwise the stored text is
            // upper-cased with the current culture, so a stored "abc" reads as "ABC".
            get
            {
                if (_name == null)
                    return "";

                return _name.ToUpper();
            }
            set
            {
                // The comparison is against the raw field, not the upper-cased getter. After
                // setting "abc", assigning "ABC" still counts as a change and raises OnChange.
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        public const string PROFILE_COL = "Profile";

        [NotNull, DataMember]
        public string Profile
        {
            get { return _profile; }
            set
            {
                if (value != _profile)
                {
                    _profile = value;
                    OnChange(PROFILE_COL);
                }
            }
        }

        public const string PROFILE_CODE_COL = "ProfileCode";

        [DataMember, NotNull]
        public string ProfileCode
        {
            get { return _profileCode; }
            set
            {
                if (value != _profileCode)
                {
                    _profileCode = value;
                    OnChange(PROFILE_CODE_COL);
                }
            }
        }

        #endregion /properties

        #region Implementation

        /// <summary>
        /// Unlike the other two fields, this one may be null, which the Name getter covers by
        /// returning "".
        /// </summary>
        [CanBeNull]
        private string _name;
        [NotNull]
        private string _profile;
        [NotNull]
        private string _profileCode;

        #endregion /implementation
        #region SmartListRow Members

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    // Goes through the property, so the Name column yields the upper-cased text
                    // rather than the stored one.
                    return Name;
                case PROFILE_COL:
                    return Profile;
                case PROFILE_CODE_COL:
                    return ProfileCode;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// Profile sits at key index 0 and Name at index 1, which matches NAME_KEY_INDEX;
        /// reordering this array would break that match.
        /// </summary>
        private static readonly string[] _keyColumns = { PROFILE_COL, NAME_COL };

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #endregion /SmartListRow Members
    }
}
