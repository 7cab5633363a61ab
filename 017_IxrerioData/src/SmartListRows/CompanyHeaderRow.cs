/*
 * Defines a list row for a company's name, code, profile and profile code, plus a subclass that
 * orders rows by name for paged lists. Each property setter stores the new value and calls
 * OnChange with its column constant only when the value differs. GetColVal maps the same constants
 * back to the properties, so the constants tie both paths together. Profile, then Name, form the
 * key columns. CreateEmptyInstance builds a row with every field set to an empty string.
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
    public class CompanyHeaderRow :
        SmartListRow,
        IPagedSmartListRow
    {
        /// <summary>
        /// All four values are stored as given, with no null check; the NotNull marks state what
        /// callers must pass. Fields are set directly, so no OnChange is raised while the row is
        /// built.
        /// </summary>
        public CompanyHeaderRow([NotNull] string name, [NotNull] string code, [NotNull] string profile, [NotNull] string profileCode)
        {
            _name = name;
            _code = code;
            _profile = profile;
            _profileCode = profileCode;
        }

        /// <summary>
        /// Yields a row with four empty strings, so every string property reads as empty rather
        /// than null.
        /// </summary>
        public static CompanyHeaderRow CreateEmptyInstance()
        {
            return new CompanyHeaderRow
            (
                "",
                "",
                "",
                ""
            );
        }

        /// <summary>
        /// The match is ordinal and case-sensitive, so "name" throws ArgumentException while "Name"
        /// returns the Name property. A null column name also falls to the default case.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case CODE_COL:
                    return Code;
                case PROFILE_COL:
                    return Profile;
                case PROFILE_CODE_COL:
                    return ProfileCode;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// Returns the same static array for every row, so any change a caller makes to its
        /// elements is seen by all CompanyHeaderRow instances.
        /// </summary>
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #region Properties

        public const string NAME_COL = "Name";
        public const string CODE_COL = "Code";
        public const string PROFILE_COL = "Profile";
        public const string PROFILE_CODE_COL = "ProfileCode";

        [NotNull, DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // String inequality compares by value, so assigning text equal to the current name
                // raises no change.
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        [NotNull, DataMember]
        public string Code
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

        [NotNull]
        private string _name;
        [NotNull]
        private string _code;
        [NotNull]
        private string _profile;
        [NotNull]
        private string _profileCode;

        /// <summary>
        /// Order matters here: Profile is the first key column and Name the second.
        /// </summary>
        private static readonly string[] _keyColumns = { PROFILE_COL, NAME_COL };

        #endregion /implementation
    }

    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Row object is created via reflection")]
    public class CompanyHeaderPagedSlRow :
        CompanyHeaderRow
    {
        public CompanyHeaderPagedSlRow(string name, string code, string profile, string profileCode)
            : base(name, code, profile, profileCode)
        {
        }

        /// <summary>
        /// Any argument that is not a CompanyHeaderPagedSlRow, null included, returns 1, which
        /// places this row after it. Otherwise the names decide, and a null name sorts first.
        /// </summary>
        public override int CompareTo(object obj)
        {
            var other = obj as CompanyHeaderPagedSlRow;
            if (other == null)
                return 1;

            // The same reference counts as equal before the null checks run, and that includes
            // both names being null.
            if (ReferenceEquals(other.Name, Name))
                return 0;

            if (other.Name == null)
                return 1;

            if (Name == null)
                return -1;

            // Uses the culture-sensitive String.CompareTo, so "Acme" compared with "Beta" gives a
            // negative result.
            return Name.CompareTo(other.Name);
        }
    }
}
