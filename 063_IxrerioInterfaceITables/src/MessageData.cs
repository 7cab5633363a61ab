namespace Ixrerio.Interface.ITables {
    using Core.Interface.IDatabase;
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>Message data.</summary>
    public class MessageData : MessageSelectionItem, ITableData
    {
        #region Public Fields

        /// <summary>Bytes of the document.</summary>
        [DataMember]
        public byte[] Bytes;

        /// <summary>The message.</summary>
        [DataMember]
        public string Message;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the MessageData class.</summary>
        public MessageData()
        {
        }

        /// <summary>Initializes a new instance of the MessageData class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public MessageData(MessageData peer)
        {
            // Copies through the virtual LoadFrom, so a null peer leaves every field at its
            // default.
            LoadFrom(peer);
        }

        /// <summary>Initializes a new instance of the MessageData class.</summary>
        /// <param name="message">Text describing the message.</param>
        /// <param name="item">the selection item to base this off of.</param>
        /// <param name="bytes">Bytes of the document class.</param>
        public MessageData(MessageSelectionItem item, string message, byte[] bytes) : base(item)
        {
            Message = message;
            // The byte array is kept by reference, not copied.
            Bytes = bytes;
        }

        #endregion

        #region Overrides

        /// <summary>Comparison based on the sorting fields.</summary>
        /// <param name="other">         The other.</param>
        /// <param name="fields">        The fields.</param>
        /// <param name="comparisonType">The comparison type.</param>
        /// <returns>-1 if this instance is lessThan the parameter, 1 if greater, 0 if equal.</returns>
        public override int Compare(ITableKey other, FieldsToCompareEnum fields,
            StringComparison comparisonType = StringComparison.Ordinal)
        {
            if (fields == FieldsToCompareEnum.Data)
            {
                // In data mode the message text and bytes are compared before the key fields.
                var ceData = other as MessageData;
                // Data of any other type sorts after this one.
                if (ceData == null)
                    return 1; //not a text ceData
                // ReSharper disable once StringCompareToIsCultureSpecific
                int check = string.Compare(Message, ceData.Message, comparisonType);
                if (check != 0)
                    return check; //ahead or behind
                // Bytes are compared only when the messages match.
                check = InstanceKey.CompareByteArrays(Bytes, ceData.Bytes);
                if (check != 0)
                    return check; //ahead or behind
            }

            return base.Compare(other, fields, comparisonType);
        }

        /// <summary>Loads the from.</summary>
        /// <param name="data">Information describing the.</param>
        public virtual void LoadFrom(ITableData data)
        {
            // Key fields are copied first; if the source is not MessageData, Message and Bytes
            // keep their old values.
            base.LoadFrom(data);
            var rData = data as MessageData;
            if (rData == null)
                return;

            Message = rData.Message;
            // The bytes are cloned so the copies never share one buffer; null source bytes leave
            // this record's bytes as they were.
            if (rData.Bytes != null)
                Bytes = (byte[]) rData.Bytes.Clone();
        }

        #endregion
    }
}
