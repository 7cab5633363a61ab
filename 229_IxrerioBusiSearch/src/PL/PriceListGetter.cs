/*
 * Parameterless delegate that returns a PriceList when invoked.
 */
namespace Ixrerio.Busi.Search.PL
{
    public delegate Busi.PL.PriceList PriceListGetter();
}
