/*
 * Serializable full description of an instance: identity, account, key code and network address,
 * lock and billing flags, admin contact, admin ids, ip ranges, timestamps and settings.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    [Serializable]
    public class InstanceInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string AccountNumber { get; set; }
        public string KeyCode { get; set; }
        public string XactnetAddress { get; set; }
        /// <summary>
        /// Created and Updated are nullable, so a missing timestamp stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? Created { get; set; }
        public int CreatedBy { get; set; }
        public bool IsLocked { get; set; }
        public bool IsPayPerEstimate { get; set; }
        public AdminContactInfoResponse AdminContact { get; set; }
        public List<int> Admins { get; set; }
        public List<string> IpRanges { get; set; }
        public DateTime? Updated { get; set; }
        public InstanceSettings Settings { get; set; }
    }
}
