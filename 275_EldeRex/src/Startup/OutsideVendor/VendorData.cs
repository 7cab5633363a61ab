/*
 * Flattens an estimate's vendor-facing fields into an immutable object with a fixed JSON shape:
 * eighteen string properties, each set once in the constructor from OutsideVendorModel and each
 * with an explicit JSON name. VendorDataHelper wraps an estimate's document in OutsideVendorModel
 * and builds one of these objects. It serializes the object with Newtonsoft.Json and stores the
 * text in a bundle under its vendor key. When no estimate loads, it stores an empty string
 * instead.
 */
using Newtonsoft.Json;
using Shared.Models;
using Ixrerio.Busi.EstimateData;

namespace EldeRex.Startup.OutsideVendor
{
    /// <summary>
    /// Responsible for converting EstimateManager data into a class that can be serialized by JSON.
    /// Used when sending estimate data to an outside vendor.
    /// </summary>
    public class VendorData
    {
        /// <summary>
        /// Copies each value across with no trimming, formatting or null checks. A null in the
        /// model becomes a null property, which Newtonsoft's default settings write as a JSON null.
        /// A null model fails on the first read.
        /// </summary>
        public VendorData(OutsideVendorModel model)
        {
            AdjusterEmail = model.AdjusterEmail;
            AdjusterFax = model.AdjusterFax;
            AdjusterName = model.AdjusterName;
            AdjusterPhone = model.AdjusterPhone;
            AdjustingCompany = model.AdjustingCompany;
            ContractorFax = model.ContractorFax;
            ContractorName = model.ContractorName;
            ContractorPhone = model.ContractorPhone;
            ContractorEmail = model.ContractorEmail;
            CatCode = model.CatCode;
            ClaimNumber = model.ClaimNumber;
            ClaimType = model.ClaimType;
            // DateOfLoss stays a string, so the output carries whatever text the model produced
            // rather than a date formatted by the serializer.
            DateOfLoss = model.DateOfLoss;
            LocationType = model.LocationType;
            ProfileName = model.ProfileName;
            InsuredName = model.InsuredName;
            TransactionId = model.TransactionId;
            ZipCode = model.ZipCode;
        }

        /// <summary>
        /// Each JsonProperty name matches its property, so the JSON keys stay the same even if a C#
        /// property is renamed. Changing a PropertyName changes the serialized output.
        /// </summary>
        [JsonProperty(PropertyName = "AdjusterEmail")]
        public string AdjusterEmail { get; }

        [JsonProperty(PropertyName = "AdjusterFax")]
        public string AdjusterFax { get; }
        
        [JsonProperty(PropertyName = "AdjusterName")]
        public string AdjusterName { get; }
        
        [JsonProperty(PropertyName = "AdjusterPhone")]
        public string AdjusterPhone { get; }

        [JsonProperty(PropertyName = "AdjustingCompany")]
        public string AdjustingCompany { get; }

        [JsonProperty(PropertyName = "ContractorFax")]
        public string ContractorFax { get; }

        [JsonProperty(PropertyName = "ContractorName")]
        public string ContractorName { get; }

        [JsonProperty(PropertyName = "ContractorPhone")]
        public string ContractorPhone { get; }

        [JsonProperty(PropertyName = "ContractorEmail")]
        public string ContractorEmail { get; }

        [JsonProperty(PropertyName = "CatCode")]
        public string CatCode { get; }

        [JsonProperty(PropertyName = "ClaimNumber")]
        public string ClaimNumber { get; }

        [JsonProperty(PropertyName = "ClaimType")]
        public string ClaimType { get; }

        [JsonProperty(PropertyName = "DateOfLoss")]
        public string DateOfLoss { get; }

        [JsonProperty(PropertyName = "LocationType")]
        public string LocationType { get; }

        [JsonProperty(PropertyName = "ProfileName")]
        public string ProfileName { get; }

        [JsonProperty(PropertyName = "InsuredName")]
        public string InsuredName { get; }

        [JsonProperty(PropertyName = "TransactionId")]
        public string TransactionId { get; }

        [JsonProperty(PropertyName = "ZipCode")]
        public string ZipCode { get; }
    }
}
