/*
 * Gives a user data key a description for selection lists; UserDataData and UserDataRecord build
 * on it. Except in key-only comparisons, Desc ranks ahead of the key fields. LoadFrom copies Desc
 * after the base key copy when the source is of this type.
 */
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [DataContract, KnownType(typeof(UserDataData))]
    public class UserData2SelectionItem : UserDataKey, ITableSelectionItem
    {
        #region Constructors

        public UserData2SelectionItem() { }

        public UserData2SelectionItem(UserData2SelectionItem peer) : base(peer)
        {
            this.LoadFrom(peer);
        }

        /// <summary>
        /// Desc may be null, and string.Compare then places this item before any item that has
        /// text.
        /// </summary>
        public UserData2SelectionItem(UserDataKey key, string desc) : base(key)
        {
            Desc = desc;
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
                UserData2SelectionItem otherSelItem = other as UserData2SelectionItem;
                if (otherSelItem == null)
                {
                    return 1;
                }
                // Example with ordinal comparison: "Alpha" against "beta" is negative because 'A'
                // sorts before 'b', so the key is never consulted.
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

            UserData2SelectionItem selItem = item as UserData2SelectionItem;

            if (selItem == null)
            {
                return;
            }

            this.Desc = selItem.Desc;
        }

        #endregion
    }
}
