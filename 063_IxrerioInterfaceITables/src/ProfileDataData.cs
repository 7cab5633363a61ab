using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// DataMemberAttribute properties: name, datatype, ismandatorypk, allownull, islogged, isinoutput, unique, index, default, description
    /// </summary> 
    [DataContract]
    [Serializable]
    public class ProfileDataData : ProfileData2SelectionItem, ITableData
    {
        #region public members
        /// <summary>
        /// Dynamically loadable
        /// </summary>
        [DataMember()]
        public byte[] DocBytes;
        #endregion
        #region constructors

        /// <summary>
        /// Construct a Record
        /// </summary>
        public ProfileDataData() : base()
        {
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a Record that is a copy of the source
        /// </summary>
        public ProfileDataData(ProfileDataData peer)
        {            
            LoadFrom(peer);
        }

        /// <summary>
        /// construct Data from advanced selection item member
        /// </summary>
        public ProfileDataData(ProfileData2SelectionItem item, byte[] bytes)
            : base(item)
        {
            // The array is stored as passed, not cloned, so it stays shared with the caller.
            DocBytes = bytes;
        }
        #endregion

        /// <summary>
        /// Compare this record to another to allow sorting
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            // The document bytes take part only in an EntireKey comparison; the key fields are
            // then compared by the base.
            if(fields == FieldsToCompareEnum.All)
            {
                var otherKey = other as ProfileDataData;
                if (otherKey == null)
                    return 1;
                var result = InstanceKey.CompareByteArrays(DocBytes, otherKey.DocBytes);
                if (result != 0)
                    return result;
            }
            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>
        /// Insert all the data from item that is possible into self
        /// </summary>
        public virtual void LoadFrom(ITableData item)
        {
            base.LoadFrom(item);
            var rec = item as ProfileDataData;
            if (rec == null)
                return;
            // The bytes are cloned so the copy never shares its buffer with the source; a null
            // source leaves DocBytes unchanged.
            if (rec.DocBytes != null)
                DocBytes = (byte[])rec.DocBytes.Clone();
        }
    }
}
