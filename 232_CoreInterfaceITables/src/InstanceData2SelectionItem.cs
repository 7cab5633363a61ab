/*
 * Adds a description to an instance data key so the key can be listed for selection. Compare ranks
 * Desc ahead of the key fields except in key-only comparisons. LoadFrom copies the key fields
 * through the base and then copies Desc when the source is of this type.
 */
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [DataContract, KnownType(typeof(InstanceDataData))]
    public class InstanceData2SelectionItem : InstanceDataKey, ITableSelectionItem
    {
        #region Constructors

        public InstanceData2SelectionItem() { }

        public InstanceData2SelectionItem(InstanceData2SelectionItem peer) : base(peer)
        {
            // The peer also goes to the base constructor; LoadFrom is what brings Desc across.
            this.LoadFrom(peer);
        }

        public InstanceData2SelectionItem(InstanceDataKey key, string desc) : base(key)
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
                // In a non-key comparison, an other of any different type makes this item compare
                // greater (1 is returned), and a null Desc sorts before any text.
                InstanceData2SelectionItem otherSelItem = other as InstanceData2SelectionItem;
                if (otherSelItem == null)
                {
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

            InstanceData2SelectionItem selItem = item as InstanceData2SelectionItem;

            if (selItem == null)
            {
                return;
            }

            this.Desc = selItem.Desc;
        }

        #endregion
    }
}
