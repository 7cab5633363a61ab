/*
 * An outer heading has a settable ID and description and a get-only set of headings, giving the
 * order checklist, outer headings, headings, questions.
 */
namespace Jalterel.Core.Project.ChecklistDoc
{
    public interface IUnderwritingOuterHeadingDoc
    {
        string ID { get; set; }
        string Description { get; set; }
        IUnderwritingHeadingsDoc Headings { get; }
    }
}
