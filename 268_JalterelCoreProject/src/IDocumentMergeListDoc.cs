/*
 * Pairs a report name with its document merge list.
 */
namespace Jalterel.Core.Project
{
    public interface IDocumentMergeListDoc
    {
        string Report { get; set; }
        string List { get; set; }
    }
}
