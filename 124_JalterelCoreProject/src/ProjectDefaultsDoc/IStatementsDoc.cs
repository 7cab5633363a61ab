using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjectDefaultsDoc
{
    /// <summary>
    /// The statement list of the document.
    /// </summary>
    public interface IStatementsDoc : ICollectionDoc<IStatementDoc>
    {
    }
}
