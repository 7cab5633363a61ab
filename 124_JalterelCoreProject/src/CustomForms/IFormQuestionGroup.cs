/*
 * A group of questions keyed by integer id, with a read-only description.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.CustomForms
{
    public interface IFormQuestionGroup
    {
        Dictionary<int, IFormQuestion> Questions { get; }
        int Id { get; set; }
        string Description { get; }
    }
}
