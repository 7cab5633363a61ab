namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    /// <summary>
    /// One item of a list of the answer tree: its value and the variables and lists below it.
    /// </summary>
    public interface IIXV_ValueDoc : IXpertBaseDoc, IXpertValueBaseDoc, IHasXpertVarChildren
    {
    }
}
