/*
 * Describes one cached data item for a smart list: a name, a profile, two descriptions, an
 * XfrDataType, an old-data flag and a file name. Setters raise OnChange with the column name only
 * when the value changes. GetColVal returns null for an unknown column name instead of throwing.
 * Name, Profile, Desc and Type are listed as the key columns.
 */
using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    public class CacheSLRow : SmartListRow
    {
        #region Ctor
        /// <summary>
        /// Fields are set directly, so construction raises no OnChange.
        /// </summary>
        public CacheSLRow([NotNull]string name, [NotNull]string profile, [NotNull]string desc, XfrDataType type, bool oldData, [NotNull]string dispDesc, [NotNull]string fileName)
        {
            _name = name;
            _profile = profile;
            _desc = desc;
            _type = type;
            _oldData = oldData;
            _dispDesc = dispDesc;
            _fileName = fileName;
        }

        /// <summary>
        /// The empty row starts with empty strings, XfrDataType.None and OldData set to false.
        /// </summary>
        public static CacheSLRow CreateEmptyInstance()
        {
            return new CacheSLRow("", "", "", XfrDataType.None, false, "", "");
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
        
        [DataMember]
        public XfrDataType Type
        {
            get { return _type; }
            set
            {
                // The enum values are compared directly, so setting the same member again raises
                // no change.
                if (value != _type)
                {
                    _type = value;
                    OnChange(TYPE_COL);
                }
            }
        }

        [DataMember]
        public bool OldData
        {
            get { return _oldData; }
            set
            {
                if (value != _oldData)
                {
                    _oldData = value;
                    OnChange(OLD_DATA_COL);
                }
            }
        }
        [DataMember, NotNull]
        public string DispDesc
        {
            get { return _dispDesc; }
            set
            {
                if (value != _dispDesc)
                {
                    _dispDesc = value;
                    OnChange(DISP_DESC_COL);
                }
            }
        }
        [DataMember, NotNull]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (value != _fileName)
                {
                    _fileName = value;
                    OnChange(FILE_NAME_COL);
                }
            }
        }

        #endregion Properties

        #region IRowPair

        /// <summary>
        /// An unknown or null column name yields null, as does a column holding null, so a caller
        /// cannot tell these cases apart from the result. Type comes back as a boxed enum and
        /// OldData as a boxed bool.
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
                case OLD_DATA_COL:
                    return OldData;
                case DISP_DESC_COL:
                    return DispDesc;
                case FILE_NAME_COL:
                    return FileName;

                default:
                    return null;
            }
        }

        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }
        #endregion

        #region Columns

        public const string NAME_COL = "Name";
        public const string PROFILE_COL="Profile";
        public const string DESC_COL="Desc";
        public const string TYPE_COL="Type";
        public const string OLD_DATA_COL = "OldData";
        public const string DISP_DESC_COL = "DispDesc";
        public const string FILE_NAME_COL = "FileName";
        /// <summary>
        /// Name, Profile, Desc and Type are the key columns. OldData, DispDesc and FileName are not
        /// among them.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { NAME_COL, PROFILE_COL, DESC_COL, TYPE_COL };

        #endregion

        #region Member variables
        [NotNull] private string _name;
        [NotNull] private string _profile;
        [NotNull] private string _desc;
        [NotNull] private string _dispDesc;
        [NotNull] private string _fileName;
        private XfrDataType _type;
        private bool _oldData;
        #endregion
    }
}
