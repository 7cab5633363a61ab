using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The inspect invalid field list of the document.
    /// </summary>
    public interface IInspectInvalidFieldsDoc : ICollectionDoc<IInspectInvalidFieldDoc>
    {
    }
}
