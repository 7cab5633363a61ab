using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    /// <summary>
    /// A named list of the answer tree; each item holds one value and what lies below it.
    /// </summary>
    public interface IIteratedXpertVarDoc : IXpertBaseDoc, IXpertNameBaseDoc, ICollectionDoc<IIXV_ValueDoc>
    {
    }
}
