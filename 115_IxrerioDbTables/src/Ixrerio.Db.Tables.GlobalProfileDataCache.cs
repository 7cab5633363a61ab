/*
 * Maps string keys to lists of GlobalProfileDataSelectionItem, and is marked serializable so the
 * whole map can be saved and restored.
 */
using Core.Db.Tables;
using Ixrerio.Interface.ITables;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Ixrerio.Db.Tables {

[Serializable]
internal class GlobalProfileDataCache : Dictionary<string, List<GlobalProfileDataSelectionItem>> {

    public GlobalProfileDataCache() {}

    /// <summary>
    /// Deserialization constructor: the base dictionary rebuilds its entries from the serialized
    /// data.
    /// </summary>
    protected GlobalProfileDataCache(SerializationInfo info, StreamingContext context) : base(info, context) {}

}

}
