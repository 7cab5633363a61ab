#region

using System;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

#endregion

namespace Ixrerio.Db.Tables
{

    #region ProfileDataCache, IdentityProfileDataCache
    
    /// <summary>
    ///  class provided only to achieve kind of type name substitution (name is too long to use verbatim).
    /// </summary>
    [Serializable]
    class ProfileDataCache : Dictionary<String, List<ProfileDataSelectionItem>>
    {
        #region Constructors

        /// <summary>
        /// Only the name differs from the base Dictionary; the behaviour is unchanged.
        /// </summary>
        public ProfileDataCache()
        {
        }

        protected ProfileDataCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }

    [Serializable]
    class IdentityProfileDataCache : Dictionary<String, ProfileDataCache>
    {
        #region Constructors

        public IdentityProfileDataCache()
        {
        }

        /// <summary>
        /// Needed for deserialization: Dictionary serializes through ISerializable, so a derived
        /// type must pass this constructor through to the base. ProfileDataCache does the same.
        /// </summary>
        protected IdentityProfileDataCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

    }
    #endregion
}
