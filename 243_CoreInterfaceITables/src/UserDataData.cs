/*
 * Pairs a user data key and description with the raw bytes of its stored document, as a data
 * contract.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    [DataContract]
    public class UserDataData : UserData2SelectionItem,
        ITableData, ITableSelectionItem, ITableKey, IEquatable<ITableKey>
    {
        #region Public Fields

        [DataMember]
        public byte[] DocBytes;

        #endregion

        #region Constructors

        public UserDataData()
        {
        }

        public UserDataData(UserData2SelectionItem item, byte[] bytes)
            : base(item)
        {
            // Stores the given array reference; the array is not copied here.
            DocBytes = bytes;
        }

        #endregion

        #region Methods

        public override int Compare(ITableKey other, FieldsToCompareEnum fields,
            StringComparison comparisonType = StringComparison.Ordinal)
        {
            // Only a DataFields comparison looks at the bytes, and they decide first. After that
            // the base compares Desc and then the key. Other field sets skip the bytes entirely.
            if (fields == FieldsToCompareEnum.DataFields)
            {
                // UserDataData
                var right = other as UserDataData;
                if (right == null)
                    return 1;

                var result = InstanceKey.CompareByteArrays(DocBytes, right.DocBytes);
                if (result != 0)
                    return result;
            }

            // UserData2SelectionItem
            return base.Compare(other, fields, comparisonType);
        }

        #endregion
    }
}
