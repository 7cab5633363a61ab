/*
 * Request to store instance data (code, description, data type and raw bytes), tied to an instance
 * and an Xid.
 */
using Core.Interface.ITables;
using System;

namespace Ixrerio.Data.NetworkingModels
{
    public class InstanceDataRequest
    {
        public string Code { get; set; }

        public string Desc { get; set; }

        public InstanceDataType Type { get; set; }

        public byte[] DataBytes { get; set; }

        public int InstanceId { get; set; }

        public long Xid { get; set; }
    }
}
