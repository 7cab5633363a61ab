/*
 * A form section holding question groups keyed by integer, with flags for duplicating questions
 * and for visibility.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms
{
    public interface IFormSection
    {
        Dictionary<int, IFormQuestionGroup> QuestionGroups { get; }
        string Description { get; }
        bool CanDuplicateQuestions { get; }
        bool Show { get; }
    }
}
