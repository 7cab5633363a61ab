using Core.Interface.IDatabase;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixrerio.Interface.ITables
{
    /// <summary>IDatabase.ITableData filter criteria for IDatabase.ITableData.</summary>
    [Serializable]
    [DataContract]
    public class MessageTemplateFilter : InstanceOrXidFilter
    {
        #region Public Fields

        /// <summary>The codes.</summary>
        [DataMember]
        public List<string> Codes;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the MessageTemplateFilter class.</summary>
        public MessageTemplateFilter()
        {
        }

        /// <summary>Initializes a new instance of the MessageTemplateFilter class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public MessageTemplateFilter(MessageTemplateFilter peer) : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
        {
            // The base copy runs first, so a null peer yields a filter with default base values
            // and no codes.
            if (peer == null)
                return;

            // The list is copied so editing one filter's codes never changes the other's.
            if (peer.Codes != null)
                Codes = new List<string>(peer.Codes);
        }

        /// <summary>Initializes a new instance of the MessageTemplateFilter class.</summary>
        /// <param name="instance">     The instance.</param>
        /// <param name="xid">          The xid.</param>
        /// <param name="instanceOrXid">true to instance or xid.</param>
        /// <param name="code">         The code.</param>
        public MessageTemplateFilter(int? instance, long? xid, bool instanceOrXid, string code) :
            this(instance, xid, instanceOrXid, code == null ? null : new List<string> {code})
        {
        }

        /// <summary>Initializes a new instance of the MessageTemplateFilter class.</summary>
        /// <param name="instance">     The instance.</param>
        /// <param name="xid">          The xid.</param>
        /// <param name="instanceOrXid">true to instance or xid.</param>
        /// <param name="codes">        (Optional) The codes.</param>
        public MessageTemplateFilter(int? instance, long? xid, bool instanceOrXid = false,
            List<string> codes = null)
            : base(instance, xid, instanceOrXid)
        {
            Codes = codes;
        }

        #endregion

        #region Overrides

        /// <summary>Constructs i copy.</summary>
        /// <returns>An ITableFilter.</returns>
        public override ITableFilter ConstructICopy()
        {
            // Copies through the peer constructor, so the new filter owns its own code list.
            return new MessageTemplateFilter(this);
        }

        /// <summary>Leaf value.</summary>
        /// <value>The leaf value.</value>
        public override object LeafValue
        {
            get { return GetLeafValue(Codes); }
            // Sets the code list from a single string; a non-string value is passed as null.
            set { SetLeafValue(ref Codes, value as string); }
        }

        /// <summary>Gets the unique filters.</summary>
        /// <returns>The unique filters.</returns>
        public override List<ITableFilter> GetUniqueFilters()
        {
            // Splits into one filter per code; a null list gives one filter with no code
            // criterion.
            var returnVal = new List<ITableFilter>();
            if (Codes != null)
                foreach (string code in Codes)
                    returnVal.Add(new MessageTemplateFilter(Instance, Xid, InstanceOrXid, code));
            else
                returnVal.Add(new MessageTemplateFilter(Instance, Xid, InstanceOrXid, (List<string>)null));
            return returnVal;
        }

        #endregion
    }
}
