using Core.Interface.IDatabase;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixrerio.Interface.ITables
{
    /// <summary>IDatabase.ITableData filter criteria for IDatabase.ITableData.</summary>
    [Serializable]
    [DataContract]
    public class MessageFilter : InstanceOrXidFilter
    {
        #region Public Fields

        /// <summary>The codes.</summary>
        [DataMember]
        public List<string> Codes;

        /// <summary>Options for controlling the inbox.</summary>
        [DataMember]
        public bool? Inbox;

        /// <summary>The users.</summary>
        [DataMember]
        public List<string> Users;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the MessageFilter class.</summary>
        public MessageFilter()
        {
        }

        /// <summary>Initializes a new instance of the MessageFilter class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public MessageFilter(MessageFilter peer) : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
        {
            // The base copy runs first, so a null peer yields a filter with default base values
            // and no criteria.
            if (peer == null)
                return;
            // Lists are copied so editing one filter's lists never changes the other's.
            if (peer.Users != null)
                Users = new List<string>(peer.Users);
            Inbox = peer.Inbox;
            if (peer.Codes != null)
                Codes = new List<string>(peer.Codes);
        }

        /// <summary>Initializes a new instance of the MessageFilter class.</summary>
        /// <param name="instance">     The instance.</param>
        /// <param name="xid">          The xid.</param>
        /// <param name="instanceOrXid">true to instance or xid.</param>
        /// <param name="user">         The user.</param>
        /// <param name="inbox">        Options for controlling the inbox.</param>
        /// <param name="code">         The code.</param>
        public MessageFilter(int? instance, long? xid, bool instanceOrXid, string user, bool? inbox, string code) :
            this(instance, xid, instanceOrXid, user == null ? null : new List<string> {user},
                inbox, code == null ? null : new List<string> {code})
        {
        }

        /// <summary>Initializes a new instance of the MessageFilter class.</summary>
        /// <param name="instance">     The instance.</param>
        /// <param name="xid">          The xid.</param>
        /// <param name="instanceOrXid">true to instance or xid.</param>
        /// <param name="user">         The user.</param>
        /// <param name="inbox">        Options for controlling the inbox.</param>
        /// <param name="codes">        (Optional) The codes.</param>
        public MessageFilter(int? instance, long? xid, bool instanceOrXid, string user, bool? inbox,
            List<string> codes = null) :
            this(instance, xid, instanceOrXid, user == null ? null : new List<string> {user}, inbox, codes)
        {
        }

        /// <summary>Initializes a new instance of the MessageFilter class.</summary>
        /// <param name="instance">     The instance.</param>
        /// <param name="xid">          The xid.</param>
        /// <param name="instanceOrXid">true to instance or xid.</param>
        /// <param name="users">        The users.</param>
        /// <param name="inbox">        Options for controlling the inbox.</param>
        /// <param name="codes">        (Optional) The codes.</param>
        public MessageFilter(int? instance, long? xid, bool instanceOrXid = false, List<string> users = null,
            bool? inbox = default(bool?),
            List<string> codes = null)
            : base(instance, xid, instanceOrXid)
        {
            Users = users;
            Inbox = inbox;
            Codes = codes;
        }

        #endregion

        #region Overrides

        /// <summary>Constructs i copy.</summary>
        /// <returns>An ITableFilter.</returns>
        public override ITableFilter ConstructICopy()
        {
            // Copies through the peer constructor, so the new filter owns its own lists.
            return new MessageFilter(this);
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
            // Splits into one filter per user and code pair; two users and three codes give six
            // filters.
            var returnVal = new List<ITableFilter>();
            if (Users != null)
                foreach (string user in Users)
                    if (Codes != null)
                        foreach (string code in Codes)
                            returnVal.Add(new MessageFilter(Instance, Xid, InstanceOrXid, user, Inbox, code));
                    else
                        returnVal.Add(new MessageFilter(Instance, Xid, InstanceOrXid, user, Inbox, (List<string>)null));
            else if (Codes != null)
                foreach (string code in Codes)
                    returnVal.Add(new MessageFilter(Instance, Xid, InstanceOrXid, null, Inbox, code));
            else
                returnVal.Add(new MessageFilter(Instance, Xid, InstanceOrXid, (string)null, Inbox, (List<string>)null));
            return returnVal;
        }

        #endregion
    }
}
