/*
 * Defines the editable price list row: name, profile, description, type, creation and modification
 * times, an int Flags value and three permission strings. Each setter stores the value and calls
 * OnChange with its column constant only when it differs. GetColVal maps the same constants back
 * to values, so adding a column means adding a constant, a property and a switch case together.
 * Name is the only key column. The longer constructor chains to the shorter one and then fills the
 * three permission strings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    [DataContract]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Class actually instantiated with the reflective generic row factory.")]
    public class PriceListRow : SmartListRow
    {
        /// <summary>
        /// Runs the seven-argument constructor first through this(...), then assigns the three
        /// extra strings, so every field is set by the time the body ends.
        /// </summary>
        public PriceListRow([CanBeNull] string name, [CanBeNull] string profile, [CanBeNull] string desc, [CanBeNull] string type, [CanBeNull] XWDateTime dateCreated, [CanBeNull] XWDateTime dateModified, int flags, [CanBeNull] string isPwdProtected, [CanBeNull] string canDuplicate, [CanBeNull] string canDelete) : this(name, profile, desc, type, dateCreated, dateModified, flags)
        {
            _isPwdProtected = isPwdProtected;
            _canDuplicate = canDuplicate;
            _canDelete = canDelete;
        }

        /// <summary>
        /// Leaves IsPwdProtected, CanDuplicate and CanDelete null. The IsPwdProtected getter then
        /// reads as "", while the other two read as null.
        /// </summary>
        public PriceListRow([CanBeNull] string name, [CanBeNull] string profile, [CanBeNull] string desc, [CanBeNull] string type, [CanBeNull] XWDateTime dateCreated, [CanBeNull] XWDateTime dateModified, int flags)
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
        /// Uses the ten-argument constructor, so all strings start empty, both dates start at
        /// XWDateTime.MinValue and Flags starts at 0.
        /// </summary>
        public static PriceListRow CreateEmptyInstance()
        {
            return new PriceListRow
            (
                "",
                "",
                "",
                "",
                XWDateTime.MinValue,
                XWDateTime.MinValue,
                0,
                "",
                "",
                ""
            );
        }

        #region Properties

        /// <summary>
        /// Each column constant is the exact, case-sensitive string that GetColVal matches and
        /// OnChange receives.
        /// </summary>
        public const string NAME_COL = "Name";

        [CanBeNull, DataMember]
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

        public const string PROFILE_COL = "Profile";

        [DataMember, CanBeNull]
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

        public const string DESC_COL = "Desc";

        [CanBeNull, DataMember]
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

        public const string TYPE_COL = "Type";

        [DataMember, CanBeNull]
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

        public const string DATE_CREATED_COL = "DateCreated";

        [DataMember, CanBeNull]
        public XWDateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                // Change detection here relies on the != operator of XWDateTime.
                if (value != _dateCreated)
                {
                    _dateCreated = value;
                    OnChange(DATE_CREATED_COL);
                }
            }
        }

        public const string DATE_MODIFIED_COL = "DateModified";

        [DataMember, CanBeNull]
        public XWDateTime DateModified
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

        public const string FLAGS_COL = "Flags";

        [DataMember]
        public int Flags
        {
            get { return _flags; }
            set
            {
                // Flags compares as a whole int, so any bit that differs raises OnChange with
                // "Flags".
                if (value != _flags)
                {
                    _flags = value;
                    OnChange(FLAGS_COL);
                }
            }
        }

        public const string PWD_PROTECTED_COL = "IsPwdProtected";

        [DataMember]
        public string IsPwdProtected
        {
            // Never yields null: a null field reads as string.Empty.
            get { return _isPwdProtected ?? string.Empty; }
            set
            {
                // The comparison uses the raw field, so assigning "" over a null field counts as a
                // change, even though the getter returned "" both before and after.
                if (value != _isPwdProtected)
                {
                    _isPwdProtected = value;
                    OnChange(PWD_PROTECTED_COL);
                }
            }
        }

        public const string DUPLICABLE_COL = "CanDuplicate";

        [DataMember, CanBeNull]
        public string CanDuplicate
        {
            get { return _canDuplicate; }
            set
            {
                if (value != _canDuplicate)
                {
                    _canDuplicate = value;
                    OnChange(DUPLICABLE_COL);
                }
            }
        }

        public const string DELETABLE_COL = "CanDelete";

        [DataMember, CanBeNull]
        public string CanDelete
        {
            get { return _canDelete; }
            set
            {
                if (value != _canDelete)
                {
                    _canDelete = value;
                    OnChange(DELETABLE_COL);
                }
            }
        }

        #endregion /properties
        #region SmartListRow Members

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
                    // Dates come back as XWDateTime values and Flags as a boxed int.
                    return DateCreated;
                case DATE_MODIFIED_COL:
                    return DateModified;
                case FLAGS_COL:
                    return Flags;
                case PWD_PROTECTED_COL:
                    // Reads the field directly rather than the property, so a null field comes
                    // back as null here while IsPwdProtected returns "".
                    return _isPwdProtected;
                case DUPLICABLE_COL:
                    return CanDuplicate;
                case DELETABLE_COL:
                    return CanDelete;
                default:
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        #endregion /SmartListRow Members
        #region Implementation

        private string _isPwdProtected;

        private string _name;

        private string _profile;

        private string _desc;

        private string _type;

        private XWDateTime _dateCreated;

        private XWDateTime _dateModified;

        private int _flags;

        private string _canDuplicate;

        private string _canDelete;

        /// <summary>
        /// Name is the only key column.
        /// </summary>
        private static readonly string[] _keyColumns = { NAME_COL };

        /// <summary>
        /// Returns the shared static array itself, so every PriceListRow sees the same key list.
        /// </summary>
        public override string[] ColumnKeys
        {
            get { return _keyColumns; }
        }

        #endregion

    }
}
