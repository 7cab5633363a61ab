/*
 * Pairs a profile list key with a description for selection lists, and is marked [Serializable] as
 * well as being a data contract. Comparison ranks Desc before the key fields unless only the key
 * is compared. LoadFrom layers Desc over the base key copy when the source is of this type.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [Serializable, DataContract, KnownType(typeof(ProfileListData))]
    public class ProfileListSelectionItem : ProfileListKey, ITableSelectionItem
    {
        #region Constructors

        public ProfileListSelectionItem() { }

        public ProfileListSelectionItem(ProfileListKey key, string description = null) : base(key)
        {
            this.Desc = description;
        }

        /// <summary>
        /// Starts from the base default constructor, so the key fields as well as Desc come only
        /// from LoadFrom, through base.LoadFrom.
        /// </summary>
        public ProfileListSelectionItem(ProfileListSelectionItem peer)
        {
            this.LoadFrom(peer);
        }

        #endregion

        #region Properties

        [DataMember]
        public string Desc
        {
            get;
            set;
        }

        #endregion

        #region ITableSelectionItem members

        public override int Compare(ITableKey other, FieldsToCompareEnum fields, System.StringComparison comparisonType = System.StringComparison.Ordinal)
        {
            if (fields != FieldsToCompareEnum.Key)
            {
                ProfileListSelectionItem otherSelItem = other as ProfileListSelectionItem;
                if (otherSelItem == null)
                {
                    // When descriptions count, an other of any different type makes this item
                    // compare greater, whatever its key.
                    return 1;
                }
                int compare = string.Compare(this.Desc, otherSelItem.Desc, comparisonType);
                if (compare != 0)
                {
                    return compare;
                }
            }

            return base.Compare(other, fields, comparisonType);
        }

        public virtual void LoadFrom(ITableSelectionItem item)
        {
            base.LoadFrom(item);

            ProfileListSelectionItem selItem = item as ProfileListSelectionItem;

            // A source that is not of this type keeps the current Desc rather than clearing it.
            if (selItem == null)
            {
                return;
            }

            this.Desc = selItem.Desc;
        }

        #endregion
    }
}
