/*
 * Plain data holder pairing a category and description with a life-expectancy value.
 */
namespace Ixrerio.Busi.EstimateData
{
    public class LifeExpectancyItem
    {
        public string Cat { get; set; }
        public string Desc { get; set; }
        public double LifeExpectancy { get; set; }
    }
}
