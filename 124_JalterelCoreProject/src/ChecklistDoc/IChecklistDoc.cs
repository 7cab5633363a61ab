/*
 * Defines a checklist with settable comments and a get-only string-to-string dictionary, so
 * entries change through the dictionary rather than by replacing it.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.ChecklistDoc
{
    public interface IChecklistDoc
    {
        string Comments { get; set; }
        IDictionary<string, string> AnswerQuestionDictionary { get; }
    }
}
