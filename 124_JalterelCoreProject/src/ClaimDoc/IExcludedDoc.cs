/*
 * Excluded building and contents damage and value, each recorded as an amount range rather than an
 * exact figure.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IExcludedDoc
    {
        AmountRangeEnum BuildingDamage { get; set; }
        AmountRangeEnum BuildingValue { get; set; }
        AmountRangeEnum ContentsDamage { get; set; }
        AmountRangeEnum ContentsValue { get; set; }
    }
}
