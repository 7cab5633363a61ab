namespace Ixrerio.Interface.ITables {
    using Core.Interface.IDatabase;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>IDatabase.ITableData filter criteria for IDatabase.ITableData.</summary>
    [Serializable]
    [DataContract]
    public class MacroFilter : InstanceOrXidFilter
    {
        #region Public Fields

        /// <summary>The code.</summary>
        [DataMember] public string Code;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the MacroFilter class.</summary>
        public MacroFilter()
        {
        }

        /// <summary>Initializes a new instance of the MacroFilter class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public MacroFilter(MacroFilter peer) : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
        {
            // The base copy runs before this check, so a null peer yields a filter with default
            // base values and a null code.
            if (peer == null)
                return;
            Code = peer.Code;
        }

        /// <summary>Initializes a new instance of the MacroFilter class.</summary>
        /// <param name="instance">     The instance.</param>
        /// <param name="xid">          The xid.</param>
        /// <param name="instanceOrXid">true to instance or xid.</param>
        /// <param name="code">         The code.</param>
        public MacroFilter(int? instance, long? xid, bool instanceOrXid = false, string code = null)
            : base(instance, xid, instanceOrXid)
        {
            // A null code leaves the code criterion unset.
            Code = code;
        }

        #endregion

        #region Overrides

        /// <summary>Constructs i copy.</summary>
        /// <returns>An ITableFilter.</returns>
        public override ITableFilter ConstructICopy()
        {
            // Copies through the peer constructor, so the copy shares no state with this filter
            // except the code string.
            return new MacroFilter(this);
        }

        /// <summary>Leaf value.</summary>
        /// <value>The leaf value.</value>
        public override object LeafValue
        {
            get => Code;
            // A non-string value clears the code to null rather than throwing.
            set => Code = value as string;
        }

        /// <summary>Gets the unique filters.</summary>
        /// <returns>The unique filters.</returns>
        public override List<ITableFilter> GetUniqueFilters()
        {
            // A single code needs no splitting, so this filter is its own only single-value
            // filter.
            return new List<ITableFilter> {this};
        }

        #endregion
    }
}
