/*
 * Serializable minimal instance reference: numeric id and name.
 */
using System;

namespace Ixrerio.Data.NetworkingModels
{
    [Serializable]
    public class InstanceBaseResponse
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
