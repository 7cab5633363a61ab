/*
 * Carries collaboration data bytes together with the identifiers and type of the smart object they
 * belong to.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.NetworkingModels
{
    public class CollaborationRequestData
    {
        public byte[] CollabDataBytes { get; set; }
        public SmartObjectIdentifiers SmartObjectIdentifiers { get; set; }
        public SmartObjectTypeEnum SmartObjectType { get; set; }
    }
}
