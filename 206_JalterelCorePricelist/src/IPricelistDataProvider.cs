/*
 * Async source of price list documents, item graphics and descriptions; document and graphic
 * lookups return Failable results instead of bare values.
 */
using System.Threading.Tasks;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist
{
    public interface IPricelistDataProvider
	{

        Task<Failable<IPLDoc>> GetPriceListDocAsync(PLKey plKey);

        Task<Failable<byte[]>> GetPriceListItemGraphicAsync(string gr);

        Task<string> GetPricelistDescription(PLKey plKey);
    }
}
