/*
 * Holds an archived project's name, its modified text and its profile for a smart list, with Name
 * as the only key column. Setters raise OnChange with the column name when the value changes.
 * GetColVal returns a column by name and throws ArgumentException for an unknown one.
 */
using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    public class ArchivedProjectSLRow : SmartListRow
    {
        #region Ctor
        /// <summary>
        /// Fields are set directly, so construction raises no OnChange.
        /// </summary>
        public ArchivedProjectSLRow([NotNull]string name, [NotNull]string modified, [NotNull]string profile)
        {
            _name = name;
            _modified = modified;
            _profile = profile;
        }

        public static ArchivedProjectSLRow CreateEmptyInstance()
        {
            return new ArchivedProjectSLRow("", "", "");
        }

        #endregion

        #region Properties

        [DataMember,CanBeNull]
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnChange(COL_NAME);
                }
            }
        }

        [DataMember,CanBeNull]
        public string Modified
        {
            get { return _modified; }
            set
            {
                // Modified is kept as text, so change detection compares strings, not times.
                if (value != _modified)
                {
                    _modified = value;
                    OnChange(COL_MODIFIED);
                }
            }
        }

        [DataMember,CanBeNull]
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
    
        #endregion Properties

        #region IRowPair

        /// <summary>
        /// Names are matched exactly and case-sensitively against the three column constants.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case COL_NAME:
                    return Name;
                case COL_MODIFIED:
                    return Modified;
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
        #endregion

        #region Columns

        public const string COL_NAME = "Name";
        public const string COL_MODIFIED = "Modified";
        public const string COL_PROFILE = "Profile";
        /// <summary>
        /// Only Name is listed as a key column.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { COL_NAME };

        #endregion

        #region Member variables
        [NotNull] private string _name;
        [NotNull] private string _modified;
        [NotNull] private string _profile;
        #endregion
    }
}
