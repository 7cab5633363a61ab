/*
 * Holds one printer entry from the Cloud Print search reply, filled by Json.NET through private
 * setters marked JsonProperty. Identity is the Id alone: Equals, GetHashCode and the == and !=
 * operators all compare only Id, which lets CloudPrinters drop duplicate entries with Distinct.
 */
using System;
using Newtonsoft.Json;

namespace Shared.CloudPrint
{
    public class CloudPrinter : IEquatable<CloudPrinter>
    {
        /// <summary>
        /// Every field starts as an empty string, false or zero.
        /// </summary>
        protected CloudPrinter()
        {
            this.Id = "";
            this.Name = "";
            this.DisplayName = "";
            this.Description = "";
            this.Status = "";
            this.IsTosAccepted = false;
            this.CapsHash = "";
            this.CreateTime = "";
            this.UpdateTime = "";
            this.AccessTime = "";
            this.DocumentCount = 0;
            this.PageCount = 0;
        }

        /// <summary>
        /// A null argument returns null instead of throwing; invalid JSON lets the Json.NET
        /// exception propagate.
        /// </summary>
        public static CloudPrinter FromJson(string json)
        {
            if (null == json)
                return null;

            return JsonConvert.DeserializeObject<CloudPrinter>(json);
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;

            return this.Equals(obj as CloudPrinter);
        }

        public bool Equals(CloudPrinter printer)
        {
            // This uses the overloaded ==, which returns true for a null argument through
            // ReferenceEquals alone, so the check cannot recurse back into Equals.
            if (printer == (CloudPrinter)null)
                return false;

            // Two printers that both have a null Id compare equal, which matches GetHashCode
            // returning 0 for a null Id.
            return Id == printer.Id;
        }

        public override int GetHashCode()
        {
            if (null == Id)
                return 0;

            return Id.GetHashCode();
        }

        public static bool operator ==(CloudPrinter lhs, CloudPrinter rhs)
        {
            // The same reference, including both null, is equal; exactly one null is unequal;
            // otherwise Id decides.
            if (System.Object.ReferenceEquals(lhs, rhs))
                return true;

            if (((object)lhs == null) || ((object)rhs == null))
                return false;

            return lhs.Equals(rhs);
        }

        public static bool operator !=(CloudPrinter lhs, CloudPrinter rhs)
        {
            return ! (lhs == rhs);
        }
        
        // JSON Properties
        [JsonProperty]
        public string Id { get; private set; }

        [JsonProperty]
        public string Name { get; private set; }

        [JsonProperty]
        public string DisplayName { get; private set; }

        [JsonProperty]
        public string Description { get; private set; }

        [JsonProperty]
        public string Status { get; private set; }

        [JsonProperty]
        public bool IsTosAccepted { get; private set; }

        [JsonProperty]
        public string CapsHash { get; private set; }

        [JsonProperty]
        public string CreateTime { get; private set; }

        [JsonProperty]
        public string UpdateTime { get; private set; }

        [JsonProperty]
        public string AccessTime { get; private set; }

        [JsonProperty]
        public int DocumentCount { get; private set; }

        [JsonProperty]
        public int PageCount { get; private set; }
    }
}
