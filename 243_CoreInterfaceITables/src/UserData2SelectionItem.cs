/*
 * Adds a description to a user data key so the key can be listed as a selection item. Compare and
 * LoadFrom extend the base versions: this class handles the description and delegates the key
 * fields to UserDataKey.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys.NoRes;

namespace Core.Interface.ITables
{
    [DataContract]
    [KnownType(typeof(UserDataData))]
    public class UserData2SelectionItem : UserDataKey, ITableSelectionItem, IEquatable<ITableKey>
    {
        #region Constructors

        public UserData2SelectionItem()
        {
        }
        
        public UserData2SelectionItem(UserData2SelectionItem peer)
            : base(peer)
        {
            // Resolves to the ITableSelectionItem overload below. The base constructor has already
            // copied the key fields, and this call copies them again together with Desc.
            LoadFrom(peer);
        }

        public UserData2SelectionItem(UserDataKey key, string desc)
            : base(key)
        {
            Desc = desc;
        }

        #endregion

        #region Public Properties

        [DataMember]
        public string Desc { get; set; }
        
        #endregion

        #region Methods

        public override int Compare(ITableKey other, FieldsToCompareEnum fields,
            StringComparison comparisonType = StringComparison.Ordinal)
        {
            // For any field set other than Keys, Desc decides first. If the right side is a
            // different type, this item sorts after it.
            if (fields != FieldsToCompareEnum.Keys)
            {
                // UserData2SelectionItem
                var right = other as UserData2SelectionItem;
                if (right == null)
                    return 1;

                var result = string.Compare(Desc, right.Desc, comparisonType);
                if (result != 0)
                    return result;
            }

            // UserDataKey
            return base.Compare(other, fields, comparisonType);
        }

        public virtual void LoadFrom(ITableSelectionItem item)
        {
            base.LoadFrom(item);

            // UserData2SelectionItem
            var right = item as UserData2SelectionItem;
            if (right == null)
                return;

            Desc = right.Desc;
        }
        #endregion
    }
}
