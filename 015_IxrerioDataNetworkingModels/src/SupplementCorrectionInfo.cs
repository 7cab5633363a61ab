/*
 * Flags that describe a supplement or correction, together with a reason.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class SupplementCorrectionInfo
    {
        public bool IsSupplement { get; set; }
        public string Reason { get; set; }
        public bool IsOnsite { get; set; }
        public bool IsPrintedOnsite { get; set; }
        public bool Confirmed { get; set; }

        /// <summary>
        /// Lists every property as Name:value, for example IsSupplement:True Reason:x
        /// IsOnsite:False IsPrintedOnsite:False Confirmed:True. A null Reason prints as empty.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(IsSupplement)}:{IsSupplement} {nameof(Reason)}:{Reason} {nameof(IsOnsite)}:{IsOnsite} " +
                   $"{nameof(IsPrintedOnsite)}:{IsPrintedOnsite} {nameof(Confirmed)}:{Confirmed}";
        }
    }
}
