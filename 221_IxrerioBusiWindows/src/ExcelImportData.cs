/*
 * Defines serializable data-contract shapes for an import result: a status plus an array of row
 * records, each holding text fields that may be null, numeric amounts and yes/no flags.
 */
using System.Runtime.Serialization;
using Core.Sys.NoRes;

namespace Ixrerio.Busi.Windows
{
    [DataContract]
    public class ExcelImportData
    {
        [DataMember] public ImportStatus Status;
        /// <summary>
        /// When this member is absent from serialized input, the data-contract serializer leaves it
        /// null, so check it before iterating.
        /// </summary>
        [DataMember] public ExcelRowMIL[] ExcelRows;
    }

    [DataContract]
    public class ExcelRowMIL
    {
        [DataMember] public int Number { get; set; }

        [DataMember, CanBeNull] public string RoomName { get; set; }
        [DataMember, CanBeNull] public string Brand { get; set; }
        [DataMember, CanBeNull] public string ModelNumber { get; set; }
        [DataMember, CanBeNull] public string Description { get; set; }
        /// <summary>
        /// Numeric members left out of the input stay at 0, so a missing value reads the same as an
        /// explicit zero.
        /// </summary>
        [DataMember] public double QuantityLost { get; set; }
        [DataMember] public double AgeYears { get; set; }
        [DataMember] public double AgeMonths { get; set; }
        [DataMember] public double RCost { get; set; }
        [DataMember, CanBeNull] public string Use { get; set; }
        [DataMember] public bool HasAge { get; set; }
        [DataMember] public bool HasLifeExp { get; set; }
        [DataMember] public bool HasDepr { get; set; }
        [DataMember] public bool HasUse { get; set; }
        [DataMember, CanBeNull] public string Notes { get; set; }
        [DataMember, CanBeNull] public string OriginalVendor { get; set; }
    }
}
