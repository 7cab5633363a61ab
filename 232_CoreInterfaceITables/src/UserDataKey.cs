/*
 * Extends the instance, xid and user key with a data type and a code. ToString appends both to the
 * base text with '|'. Compare orders by the base fields, then Type's numeric value, then Code.
 * ToFilter builds a UserDataFilter from the same fields with InstanceOrXid false.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [Serializable, DataContract, KnownType(typeof(UserDataData)), KnownType(typeof(UserData2SelectionItem))]
    public class UserDataKey : InstanceXidUserKey
    {
        #region Constructors

        public UserDataKey() { }

        public UserDataKey(UserDataKey peer)
        {
            LoadFrom(peer);
        }

        public UserDataKey(int instance, long xid, string userCode, UserDataType type, string code) : base(instance, xid, userCode)
        {
            this.Type = type;
            this.Code = code;
        }

        #endregion

        #region ITableKey members

        [DataMember]
        public virtual UserDataType Type
        {
            get;
            set;
        }

        [DataMember]
        public virtual string Code
        {
            get;
            set;
        }

        public override object LeafValue
        {
            get
            {
                return this.Code;
            }
            set
            {
                this.Code = value as string;
            }
        }

        public override string ToString()
        {
            // A null Code formats as an empty string, so the text then ends with the '|'
            // separator.
            return string.Format("{0}|{1}|{2}", base.ToString(), UserDataTypes.EnumToString(Type), Code);
        }

        public override int Compare(ITableKey other, FieldsToCompareEnum fields, System.StringComparison comparisonType = System.StringComparison.Ordinal)
        {
            int compare = base.Compare(other, fields, comparisonType);
            if (compare != 0)
            {
                return compare;
            }

            UserDataKey otherKey = other as UserDataKey;
            if (otherKey == null)
            {
                // An other that ties on the base fields but is not a UserDataKey ranks below this
                // key.
                return 1;
            }

            compare = this.Type.CompareTo(otherKey.Type);
            if (compare != 0)
            {
                return compare;
            }

            // Code uses the caller's comparisonType, so with OrdinalIgnoreCase "abc" and "ABC" are
            // equal keys.
            return string.Compare(this.Code, otherKey.Code, comparisonType);
        }

        public override void LoadFrom(ITableKey key)
        {
            base.LoadFrom(key);

            UserDataKey sourceKey = key as UserDataKey;
            if (sourceKey == null)
            {
                return;
            }

            this.Type = sourceKey.Type;
            this.Code = sourceKey.Code;
        }

        public override ITableFilter ToFilter()
        {
            // Goes through the single type-and-code constructor, so an Unknown Type or a null Code
            // leaves that list null in the filter.
            return new UserDataFilter(this.Instance, this.Xid, false, this.UserCode, this.Type, this.Code);
        }

        #endregion
    }
}
