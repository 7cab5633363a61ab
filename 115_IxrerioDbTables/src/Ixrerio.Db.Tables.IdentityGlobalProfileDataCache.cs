/*
 * Maps string keys to GlobalProfileDataCache maps, so a lookup goes from an outer key to an inner
 * key to a list of selection items.
 */
using Core.Db.Tables;
using Ixrerio.Interface.ITables;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Ixrerio.Db.Tables {

[Serializable]
internal class IdentityGlobalProfileDataCache : Dictionary<string, GlobalProfileDataCache> {

    public IdentityGlobalProfileDataCache() {}

    protected IdentityGlobalProfileDataCache(SerializationInfo info, StreamingContext context)
        : base(info, context) {}

}

}
