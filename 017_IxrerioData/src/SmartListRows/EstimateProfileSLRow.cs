/*
 * Defines a list row with a name and a profile. Its setters call OnChange with the matching column
 * constant only when a value changes, and GetColVal reads values back by those constants. Name,
 * then Profile, are its key columns. CreateEmptyInstance gives a row with both set to empty
 * strings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Row object is created via reflection")]
    public class EstimateProfileSLRow : SmartListRow
    {
        /// <summary>
        /// Both strings are stored unchecked and without raising OnChange; callers are expected to
        /// pass non-null values.
        /// </summary>
        public EstimateProfileSLRow([NotNull] string name, [NotNull] string profile)
        {
            _name = name;
            _profile = profile;
        }

        public static EstimateProfileSLRow CreateEmptyInstance()
        {
            return new EstimateProfileSLRow
            (
                "",
                ""
            );
        }

        #region Properties

        public const string COL_NAME = "Name";
        public const string COL_PROFILE = "Profile";

        [NotNull]
        public string Name
        {
            get { return _name; }
            set
            {
                // Strings compare by value, so re-assigning the same text raises no change.
                if (value != _name)
                {
                    _name = value;
                    OnChange(COL_NAME);
                }
            }
        }

        [NotNull]
        public string Profile
        {
            get { return _profile; }
            set
            {
                if (value != _profile)
                {
                    _profile = value;
                    OnChange(COL_PROFILE);
                }
            }
        }

        /// <summary>
        /// Only "Name" and "Profile" are accepted, matched case-sensitively. Any other name, null
        /// included, reaches the default case and throws ArgumentException.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_NAME:
                    return Name;
                case COL_PROFILE:
                    return Profile;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #endregion /properties

        #region Implementation

        [NotNull]
        private string _name;
        [NotNull]
        private string _profile;

        /// <summary>
        /// Key order is Name first, then Profile, and the array is shared by every instance.
        /// </summary>
        private static readonly string[] _keyColumns = { COL_NAME, COL_PROFILE };

        #endregion /implementation
    }
}
