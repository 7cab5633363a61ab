using Ixrerio.Busi.Transfer;
namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// For use in switchSumItemVariation.
    /// </summary>
    internal struct VariationData
    {
        /// <summary>
        /// This is a struct, so assigning it copies the fields. A change made to a copy does not
        /// reach the original.
        /// </summary>
        public int sumID;
        public TransferItemDoc trItem;
        public double unitPrc;
    }
}
