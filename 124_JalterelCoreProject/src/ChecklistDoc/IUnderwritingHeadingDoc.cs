/*
 * A heading exposes its questions, description and ID only for reading.
 */
namespace Jalterel.Core.Project.ChecklistDoc
{
    public interface IUnderwritingHeadingDoc
    {
        IUnderwritingQuestionsDoc Questions { get; }
        string Description { get; }
        string ID { get; }
    }
}
