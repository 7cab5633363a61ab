/*
 * A single attribute held as a description and value string pair.
 */
namespace Jalterel.Core.Project
{
    public interface IItemAttr
    {
        string Desc { get; set; }
        string Val { get; set; }
    }
}
