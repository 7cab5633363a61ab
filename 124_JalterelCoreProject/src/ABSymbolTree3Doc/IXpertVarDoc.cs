namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    /// <summary>
    /// A named variable of the answer tree: its value and the variables and lists below it.
    /// </summary>
    public interface IXpertVarDoc : IXpertBaseDoc, IXpertNameBaseDoc, IXpertValueBaseDoc, IHasXpertVarChildren
    {
    }
}
