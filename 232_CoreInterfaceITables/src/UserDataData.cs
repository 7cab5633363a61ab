/*
 * Carries a user data record's document as raw bytes next to its key and description. Comparing
 * All fields checks the bytes first, then Desc and the key. The copy constructor and LoadFrom
 * clone the array, while the item-and-bytes constructor keeps the caller's array.
 */
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [DataContract]
    public class UserDataData : UserData2SelectionItem, ITableData
    {
        #region Constructors

        public UserDataData() { }

        public UserDataData(UserDataData peer) : base(peer)
        {
            if (peer == null)
            {
                return;
            }

            // A null array in peer leaves DocBytes null; cloning keeps the copy from sharing the
            // peer's buffer.
            if (peer.DocBytes != null)
            {
                DocBytes = (byte[])peer.DocBytes.Clone();
            }
        }

        public UserDataData(UserData2SelectionItem item, byte[] bytes) : base(item)
        {
            DocBytes = bytes;
        }

        #endregion

        #region Members
        
        // leave as fields for performance
        [DataMember]
        public byte[] DocBytes;

        #endregion

        #region ITableData Members

        public override int Compare(ITableKey other, FieldsToCompareEnum fields, System.StringComparison comparisonType = System.StringComparison.Ordinal)
        {
            // Only the All mode looks at the bytes; other modes go straight to the description and
            // key comparison.
            if (fields == FieldsToCompareEnum.All)
            {
                UserDataData otherSelItem = other as UserDataData;
                if (otherSelItem == null)
                {
                    return 1;
                }
                int compare = InstanceKey.CompareByteArrays(this.DocBytes, otherSelItem.DocBytes);
                if (compare != 0)
                {
                    return compare;
                }
            }

            return base.Compare(other, fields, comparisonType);
        }

        public virtual void LoadFrom(ITableData data)
        {
            base.LoadFrom(data);

            UserDataData sourceData = data as UserDataData;
            if (sourceData == null)
            {
                return;
            }

            // Null source bytes leave the current DocBytes in place instead of clearing them.
            if (sourceData.DocBytes != null)
            {
                DocBytes = (byte[])sourceData.DocBytes.Clone();
            }
        }

        #endregion
    }
}
