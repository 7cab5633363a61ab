using Core.Interface.IDatabase;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixrerio.Interface.ITables
{
    /// <summary>IDatabase.ITableData filter criteria for IDatabase.ITableData.</summary>
    [Serializable]
    [DataContract]
    public partial class ModelOpeningStatementFilter : InstanceOrXidFilter
    {
        #region Public Fields

        /// <summary>The profiles.</summary>
        [DataMember]
        public List<string> Profiles;

        /// <summary>If true, only returns matches on the valid profiles (nothing if empty)</summary>
        [DataMember]
        public bool OnlyValidProfiles;

        /// <summary>The code.</summary>
        [DataMember]
        public string Code;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the ModelOpeningStatementFilter class.</summary>
        public ModelOpeningStatementFilter()
        {
        }

        /// <summary>Initializes a new instance of the ModelOpeningStatementFilter class.</summary>
        /// <param name="peer">Peer used for copying.</param>
        public ModelOpeningStatementFilter(ModelOpeningStatementFilter peer) : base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
        {
            // The base copy runs first, so a null peer yields a filter with default base values
            // and no criteria.
            if (peer == null)
                return;
            // The profile list is copied so editing one filter's list never changes the other's.
            if (peer.Profiles != null)
                Profiles = new List<string>(peer.Profiles);
            OnlyValidProfiles = peer.OnlyValidProfiles;
            Code = peer.Code;
        }

        /// <summary>Initializes a new instance of the ModelOpeningStatementFilter class.</summary>
        /// <param name="instance">     The instance.</param>
        /// <param name="xid">          The xid.</param>
        /// <param name="instanceOrXid">true to instance or xid.</param>
        /// <param name="profiles">     The profiles.</param>
        /// <param name="onlyValidProfiles">true to only match valid profiles.</param>
        /// <param name="name">         The code.</param>
        public ModelOpeningStatementFilter(int? instance, long? xid, bool instanceOrXid, List<string> profiles = null, bool onlyValidProfiles = false, string name = null)
            : base(instance, xid, instanceOrXid)
        {
            Profiles = profiles;
            OnlyValidProfiles = onlyValidProfiles;
            Code = name;
        }

        #endregion

        #region Overrides

        /// <summary>Constructs i copy.</summary>
        /// <returns>An ITableFilter.</returns>
        public override ITableFilter ConstructICopy()
        {
            return new ModelOpeningStatementFilter(this);
        }

        /// <summary>Leaf value.</summary>
        /// <value>The leaf value.</value>
        public override object LeafValue
        {
            // The leaf is the code, not the profiles, so setting it never touches the profile
            // list.
            get { return Code; }
            set { Code = value as string; }
        }

        /// <summary>Gets the unique filters.</summary>
        /// <returns>The unique filters.</returns>
        public override List<ITableFilter> GetUniqueFilters()
        {
            // Splits into one filter per profile, each keeping the code and valid-profile flag.
            var returnVal = new List<ITableFilter>();
            if (Profiles != null)
                foreach (string profile in Profiles)
                    returnVal.Add(new ModelOpeningStatementFilter(Instance, Xid, InstanceOrXid, new List<string> { profile }, 
                        OnlyValidProfiles, Code));
            else
                returnVal.Add(new ModelOpeningStatementFilter(Instance, Xid, InstanceOrXid, (List<string>)null, 
                    OnlyValidProfiles, Code));
            return returnVal;
        }
        #endregion
    }
}
