/*
 * Holds one archived price list entry for a smart list: four strings, creation and modification
 * times, and an integer flags value. Setters raise OnChange with the column name only when the
 * value actually changes. GetColVal returns a column's value by name, boxing the dates and flags.
 * Only Name is listed as a key column.
 */
using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    public class ArchivedPriceListSLRow : SmartListRow
    {
        #region Ctor
        /// <summary>
        /// Fields are set directly, so no OnChange is raised during construction.
        /// </summary>
        public ArchivedPriceListSLRow([NotNull]string name, [NotNull]string profile, [NotNull]string desc, [NotNull]string type, DateTime dateCreated, DateTime dateModified, int flags)
        {
            _name = name;
            _profile = profile;
            _desc = desc;
            _type = type;
            _dateCreated = dateCreated;
            _dateModified = dateModified;
            _flags = flags;
        }

        /// <summary>
        /// The empty row uses empty strings, DateTime.MinValue for both dates, and 0 for the flags.
        /// </summary>
        public static ArchivedPriceListSLRow CreateEmptyInstance()
        {
            return new ArchivedPriceListSLRow("", "", "", "", DateTime.MinValue, DateTime.MinValue, 0);
        }

        #endregion

        #region Properties

        [DataMember, NotNull]
        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }

        [DataMember, NotNull]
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
        public string Desc
        {
            get { return _desc; }
            set
            {
                if (value != _desc)
                {
                    _desc = value;
                    OnChange(DESC_COL);
                }
            }
        }
        
        [DataMember, NotNull]
        public string Type
        {
            get { return _type; }
            set
            {
                if (value != _type)
                {
                    _type = value;
                    OnChange(TYPE_COL);
                }
            }
        }

        [DataMember]
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                // DateTime inequality compares ticks only. A value with the same ticks but a
                // different Kind therefore raises no change.
                if (value != _dateCreated)
                {
                    _dateCreated = value;
                    OnChange(DATE_CREATED_COL);
                }
            }
        }

        [DataMember]
        public DateTime DateModified
        {
            get { return _dateModified; }
            set
            {
                if (value != _dateModified)
                {
                    _dateModified = value;
                    OnChange(DATE_MODIFIED_COL);
                }
            }
        }

        [DataMember]
        public int Flags
        {
            get { return _flags; }
            set
            {
                if (value != _flags)
                {
                    _flags = value;
                    OnChange(FLAGS_COL);
                }
            }
        }

        #endregion Properties

        #region IRowPair

        /// <summary>
        /// Matching is exact and case-sensitive, so "name" throws ArgumentException while "Name"
        /// returns the name. DateCreated, DateModified and Flags come back as boxed values.
        /// </summary>
        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case PROFILE_COL:
                    return Profile;
                case DESC_COL:
                    return Desc;
                case TYPE_COL:
                    return Type;
                case DATE_CREATED_COL:
                    return DateCreated;
                case DATE_MODIFIED_COL:
                    return DateModified;
                case FLAGS_COL:
                    return Flags;

                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        public override string[] ColumnKeys
        {
            // All rows share this one static array.
            get { return _keyColumns; }
        }
        #endregion

        #region Columns

        public const string NAME_COL = "Name";
        public const string PROFILE_COL="Profile";
        public const string DESC_COL="Desc";
        public const string TYPE_COL="Type";
        public const string DATE_CREATED_COL="DateCreated";
        public const string DATE_MODIFIED_COL="DateModified";
        public const string FLAGS_COL = "Flags";
        /// <summary>
        /// Only Name is listed as a key column. The dates, flags and other strings are left out of
        /// it.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { NAME_COL };

        #endregion

        #region Member variables
        [NotNull] private string _name;
        [NotNull] private string _profile;
        [NotNull] private string _desc;
        [NotNull] private string _type;
        private DateTime _dateCreated;
        private DateTime _dateModified;
        private int _flags;
        #endregion
    }
}
