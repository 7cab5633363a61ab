/*
 * Holds one project's display fields as an Android Parcelable, so ProjectInfoDialog can keep it in
 * its argument bundle and rebuild it after recreation.
 */
using Android.OS;
using Android.Runtime;
using Java.Lang;
using System;
using Ixrerio.Interface.ITables;

namespace EldeRex.ProjectLists
{
    /// <summary>
    /// Mutable: ProjectInfoDialog changes fields in place and writes the item back into its
    /// arguments.
    /// </summary>
    public class ProjectInfoDisplayItem : Java.Lang.Object, IParcelable
    {
        public string InsuredNameOrProjectCode { get; set; }
        public EstimateKeyPlus EstKey { get; set; }
        public string InsuredName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string TypeOfLoss { get; set; }
        public string JobType { get; set; }
        public string ClaimNumber { get; set; }
        public string GrandTotal { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// ProjectInfoDialog treats 0 for both coordinates as not yet known and asks for them.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public ProjectInfoDisplayItem() { }
        /// <summary>
        /// Reads fields in exactly the order WriteToParcel writes them, so adding or reordering a
        /// field means changing both. EstKey travels as a string through SerializeEstKey and
        /// DeserializeEstKeyPlus.
        /// </summary>
        public ProjectInfoDisplayItem(Parcel parcel)
        {
            InsuredNameOrProjectCode = parcel.ReadString();
            EstKey = parcel.ReadString().DeserializeEstKeyPlus();
            InsuredName = parcel.ReadString();
            Phone = parcel.ReadString();
            Email = parcel.ReadString();
            Address = parcel.ReadString();
            TypeOfLoss = parcel.ReadString();
            JobType = parcel.ReadString();
            ClaimNumber = parcel.ReadString();
            GrandTotal = parcel.ReadString();
            Notes = parcel.ReadString();
            Latitude = parcel.ReadDouble();
            Longitude = parcel.ReadDouble();
        }

        /// <summary>
        /// Returns 0, meaning the parcel holds no special objects such as file descriptors.
        /// </summary>
        public int DescribeContents() => 0;
        /// <summary>
        /// Any change to this write order must match the Parcel constructor.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(InsuredNameOrProjectCode);
            dest.WriteString(EstKey.SerializeEstKey());
            dest.WriteString(InsuredName);
            dest.WriteString(Phone);
            dest.WriteString(Email);
            dest.WriteString(Address);
            dest.WriteString(TypeOfLoss);
            dest.WriteString(JobType);
            dest.WriteString(ClaimNumber);
            dest.WriteString(GrandTotal);
            dest.WriteString(Notes);
            dest.WriteDouble(Latitude);
            dest.WriteDouble(Longitude);
        }
    }
}
