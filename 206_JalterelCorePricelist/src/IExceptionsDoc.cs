/*
 * Named collection of exceptions with a default taxable setting.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IExceptionsDoc : ICollectionDoc<IExceptionDoc>
    {
        string Name { get; set; }
        TaxableDefault TaxDefault { get; set; }
    }
}
