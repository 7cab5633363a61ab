/*
 * Pairs a category code with a long count.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class CommonItemsCategoryRank
    {
        public long Count { get; set; }
        public string CategoryCode { get; set; }
    }
}
