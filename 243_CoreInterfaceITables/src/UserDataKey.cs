/*
 * Identifies one piece of per-user data by the base key's instance, Xid and user code plus a data
 * type and a code. It orders keys, copies them, and builds a filter from its own fields.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Interface.ITables;

namespace Core.Interface.ITables
{
    [Serializable]
    [DataContract]
    [KnownType(typeof (UserDataData))]
    [KnownType(typeof (UserData2SelectionItem))]
    public class UserDataKey : InstanceXidUserKey
    {
        #region Constructors

        public UserDataKey()
        {
        }

        public UserDataKey(UserDataKey peer)
        {
            LoadFrom(peer);
        }

        public UserDataKey(int instance, long xid, string userCode, UserDataType type, string code)
            : base(instance, xid, userCode)
        {
            Type = type;
            Code = code;
        }

        #endregion

        #region Public Properties

        [DataMember]
		public virtual UserDataType Type { get; set; }

        [DataMember]
        public virtual string Code { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override string ToString()
        {
            // The type is written through UserDataTypes, so the text holds the string registered
            // there, such as SLInfo for SmartListInfo, rather than the enum name.
            return string.Format("{0}|{1}|{2}", base.ToString(), UserDataTypes.EnumToString(Type), Code);
        }
		
        /// <inheritdoc />
        public override int Compare(ITableKey other, FieldsToCompareEnum fields,
            StringComparison comparisonType = StringComparison.Ordinal)
        {
            var result = base.Compare(other, fields, comparisonType);
            if (result != 0)
                return result;

            var right = other as UserDataKey;
            // Reached only when the base fields tie. A right side that is not a UserDataKey then
            // sorts after this one.
            if (right == null)
                return 1;

            // Enum CompareTo orders by underlying value; after that, Code decides using the
            // requested comparison.
            result = Type.CompareTo(right.Type);
            if (result != 0)
                return result;

            return string.Compare(Code, right.Code, comparisonType);
        }

        /// <inheritdoc />
        public override void LoadFrom(ITableKey key)
        {
            base.LoadFrom(key);

            var right = key as UserDataKey;
            if (right == null)
                return;

            Type = right.Type;
            Code = right.Code;
        }
		
        public override ITableFilter ToFilter()
        {
            // Passes instanceOrXid false, so both must match. In UserDataFilter, an Unknown type
            // or a null Code becomes no restriction on that field.
            return new UserDataFilter(Instance, Xid, false, UserCode, Type, Code);
        }

        #endregion
    }
}
