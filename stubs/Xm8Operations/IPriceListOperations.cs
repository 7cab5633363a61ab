// Stand-in for IPriceListOperations of the Xm8Operations library (not in the tree, served by no registry), implemented by Shared's PriceListOperations.
// Members are added as their callers name them.
using System.Threading.Tasks;
using Ixrerio.Interface.ITables;

namespace Xm8Operations
{
    public interface IPriceListOperations
    {
        /// <summary>Whether the price list under the key is stored for the state's price-list profiles.</summary>
        bool ExistsInDatabase(IXm8State xm8State, PriceListKey key);

        /// <summary>Stores the downloaded price list; true once it is in the table.</summary>
        Task<bool> AddToDatabaseAsync(IXm8State xm8State, PriceListData data);
    }
}
