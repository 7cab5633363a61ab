using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The prev loss xm8 list of the document.
    /// </summary>
    public interface IPrevLossesXm8Doc : ICollectionDoc<IPrevLossXm8Doc>
    {
    }
}
