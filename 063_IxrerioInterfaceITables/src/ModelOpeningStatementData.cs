using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Stored form of an opening statement: its key plus the document bytes.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ModelOpeningStatementData : ModelOpeningStatementSelectionItem, ITableData
    {
        #region Fields

        /// <summary>The bytes of the doc</summary>
        [DataMember]
        public byte[] Bytes;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the ModelOpeningStatementData class.</summary>
        public ModelOpeningStatementData()
        {
        }

        /// <summary>Initializes a new instance of the ModelOpeningStatementData class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public ModelOpeningStatementData(ModelOpeningStatementData peer) 
        {
            // Copies through the virtual LoadFrom, so a null peer leaves every field at its
            // default.
            LoadFrom(peer);
        }

        /// <summary>Initializes a new instance of the ModelOpeningStatementData class.</summary>
        /// <param name="key">The key to base this off of.</param>
        /// <param name="bytes">Bytes of the document class.</param>
        public ModelOpeningStatementData(ModelOpeningStatementKey key, byte[] bytes) : base(key)
        {
            // The byte array is kept by reference, not copied.
            Bytes = bytes;
        }


        #endregion

        #region Overrides

        /// <summary>Loads the from.</summary>
        /// <param name="data">Information describing the.</param>
        public virtual void LoadFrom(ITableData data)
        {
            // Key fields are copied first; if the source is not this data type, Bytes keeps its
            // old value.
            base.LoadFrom(data);
            var rData = data as ModelOpeningStatementData;
            if (rData == null)
                return;

            // The bytes are cloned so the copies never share one buffer.
            if (rData.Bytes != null)
                Bytes = (byte[])rData.Bytes.Clone();
        }

        #endregion
    }
}
