using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// DataMemberAttribute properties: name, datatype, ismandatorypk, allownull, islogged, isinoutput, unique, index, default, description
    /// </summary> 

    [KnownType(typeof(ProfileDataData))]
    [Serializable()]
    [DataContract()]
    public class ProfileData2SelectionItem : ProfileData2Key, ITableSelectionItem
    {
        #region constructors

        /// <summary>
        /// Construct a Record
        /// </summary>
        public ProfileData2SelectionItem() : base()
        {
        }
 
        /// <summary>
        /// constructor using a key
        /// </summary>
        public ProfileData2SelectionItem(ProfileData2Key key, string description = null) : base(key)
        {
            Desc = description;
        }

        /// <summary>
        /// Copy constructor (don't shallow copy nested classes)
        /// Create a Record that is a copy of the source
        /// </summary>
        public ProfileData2SelectionItem(ProfileData2SelectionItem peer)
        {            
            // Copying goes through LoadFrom, which copies the key fields and then Desc.
            LoadFrom(peer);
        }
        #endregion

        #region public members
        /// <summary>
        /// A description for the profile, useful when importing 
        /// </summary>
        [DataMember()]
        public string Desc { get; set; }
        #endregion



        /// <summary>
        /// Compare this record to another to allow sorting
        /// </summary>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
        {
            // Desc is compared for every field set except PrimaryKey, so two items with the same
            // key but different descriptions sort apart.
            if(fields != FieldsToCompareEnum.Key)
            {
                var otherKey = other as ProfileData2SelectionItem;
                if (otherKey == null)
                    return 1;
                // A null Desc sorts before any non-null one, as string.Compare orders null first.
                var result = string.Compare(Desc, otherKey.Desc, comparisonType);
                if (result != 0)
                    return result;
            }
            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>
        /// Insert all the data from item that is possible into self
        /// </summary>
        public virtual void LoadFrom(ITableSelectionItem item)
        {
            base.LoadFrom(item);
            var rec = item as ProfileData2SelectionItem;
            if (rec == null)
                return;
            Desc = rec.Desc;
        }
    }
}
