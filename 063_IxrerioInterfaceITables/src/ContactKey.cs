using System;
using Core.Interface.IDatabase;
using System.Runtime.Serialization;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Class represents the table key for the contacts table
    /// </summary>

    [KnownType(typeof(ContactRecord))]
    [KnownType(typeof(ContactDocData))]
    [KnownType(typeof(ContactSelectionItem))]
    [Serializable()]
    [DataContract()]
    public class ContactKey : InstanceXidKey
    {
        #region public data

        /// <summary>
        /// an enum of ContactBaseTypeEnum that describes the type of the data
        /// </summary> 
        [DataMember()]
        virtual public ContactBaseTypeEnum Type { get; set; }
        /// <summary>
        /// the type code defining the data
        /// </summary> 
        [DataMember()]
        virtual public string Code { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// Construct an ContactKey
        /// </summary>
        public ContactKey() : base()
        {
        }

        /// <summary>
        /// Construct an ContactKey
        /// </summary>
        public ContactKey(ContactKey peer)
        {
            LoadFrom(peer);
        }

        /// <summary>
        /// Construct a ContactKey
        /// </summary>
        public ContactKey(int instance, long xid, ContactBaseTypeEnum type, string code) : base(instance, xid)
        {
            Type = type;
            Code = code;
        }
        #endregion

        public override object LeafValue
        {
            get{ return Code; }
            set{ Code = value as string; }
        }

        /// <summary>
        /// Returns the fully qualified type name of this instance.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> containing a fully qualified type name.</returns>
        public override string ToString()
        {
            // Unlike the other keys, this formats Instance and Xid itself instead of using the
            // base text, and writes the type in its database form.
            return string.Format("{0}|{1}|{2}|{3}", Instance, Xid, ContactType.BaseTypeToDbType(Type), Code);
        }
 
        /// <summary>
        /// Compare (case sensitive) this key to another to allow sorting
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            var result = base.Compare(other, fields, comparisonType);
            if (result != 0)
                return result;
            var otherKey = other as ContactKey;
            if (otherKey == null)
                return 1;
            // The type is compared by its enum value before the code, so keys are grouped by type
            // first.
            result = Type.CompareTo(otherKey.Type);
            if (result != 0)
                return result;
            result = string.Compare(Code, otherKey.Code, comparisonType);
            if (result != 0)
                return result;
            return result;
        }

        /// <summary>
        /// Copies value to self. Can be used to cast an ITableKey
        /// to the appropriate object
        /// </summary>
        public override void LoadFrom(ITableKey key)
        {
            base.LoadFrom(key);
            var peer = key as ContactKey;
            if (peer == null)
                return;
            Type = peer.Type;
            Code = peer.Code;
        }

        /// <summary>
        /// Create a where clause using the values of the key
        /// </summary> 
        public override ITableFilter ToFilter()
        {
            // Gives an exact-match filter on both type and code.
            return new ContactFilter(Instance, Xid, false, Type, Code);
        }
    }
}
