namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    /// <summary>
    /// A node of the answer tree that can hold answers below it: the tree itself, a variable, a list or a list item.
    /// </summary>
    public interface IXpertBaseDoc
    {
    }
}
