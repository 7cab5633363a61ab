/*
 * Holds one cloud printer's details as read from JSON. Equality and hashing depend on Id alone, so
 * printers can be compared, hashed and de-duplicated by identity. Every property is set only
 * through deserialization.
 */
using System;
using Newtonsoft.Json;

namespace Shared.CloudPrint
{
    public class CloudPrinter : IEquatable<CloudPrinter>
    {
        /// <summary>
        /// Every text field starts as an empty string and each counter at zero, so properties the
        /// JSON leaves out read as empty rather than null.
        /// </summary>
        protected CloudPrinter()
        {  
            Id = String.Empty;
            Name = String.Empty;
            DisplayName = String.Empty;
            Description = String.Empty;
            Status = String.Empty;
            IsTosAccepted = false;
            CapsHash = String.Empty;
            CreateTime = String.Empty;
            UpdateTime = String.Empty;
            AccessTime = String.Empty;
            DocumentCount = 0;
            PageCount = 0;
        }



        /// <summary>
        /// A null input gives null. Otherwise Json.NET fills the object, and the JsonProperty
        /// attributes let it assign the private setters.
        /// </summary>
        public static CloudPrinter FromJson(string json)
        {
            if (json == null)
            {
                return null;
            }

            return JsonConvert.DeserializeObject<CloudPrinter>(json);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Objects that are not printers become null through the as-cast and so compare
            // unequal.
            return  Equals(obj as CloudPrinter);
        }

        public bool Equals(CloudPrinter printer)
        {
            if (printer == null)
            {
                return false;
            }

            // Only Id counts: two printers with the same Id but different names or counts are
            // equal.
            return  Id == printer.Id;
        }

        public override int GetHashCode()
        {
            // Id can still be null if the JSON sets it to null explicitly. Such printers all hash
            // to 0, which agrees with Equals treating two null Ids as equal.
            if (Id == null)
            {
                return 0;
            }

            return Id.GetHashCode();
        }

        public static bool operator == (CloudPrinter lhs, CloudPrinter rhs)
        {
            // This covers the same instance and also two nulls. The casts to object below keep the
            // null checks from calling this operator again.
            if (Object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            if (((object) lhs == null) || ((object) rhs == null))
            {
                return false;
            }

            return lhs.Equals(rhs);
        }

        public static bool operator != (CloudPrinter lhs, CloudPrinter rhs)
        {
            return !(lhs == rhs);
        }

        [JsonProperty]
        public String Id { get; private set; }

        [JsonProperty]
        public String Name { get; private set; }

        [JsonProperty]
        public String DisplayName { get; private set; }

        [JsonProperty]
        public String Description { get; private set; }

        [JsonProperty]
        public String Status { get; private set; }

        [JsonProperty]
        public bool IsTosAccepted { get; private set; }

        [JsonProperty]
        public String CapsHash { get; private set; }

        [JsonProperty]
        public String CreateTime { get; private set; }

        [JsonProperty]
        public String UpdateTime { get; private set; }

        [JsonProperty]
        public String AccessTime { get; private set; }

        [JsonProperty]
        public Int32 DocumentCount { get; private set; }

        [JsonProperty]
        public Int32 PageCount { get; private set; }
       
    }
}
