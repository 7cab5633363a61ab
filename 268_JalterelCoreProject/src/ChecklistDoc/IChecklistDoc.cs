/*
 * Describes checklist answers keyed by question and the nesting of underwriting headings that hold
 * questions.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.ChecklistDoc
{
    public interface IChecklistDoc
    {
        /// <summary>
        /// Maps strings to strings; lookups use IDictionary semantics, so a missing key throws on
        /// the indexer.
        /// </summary>
        IDictionary<string, string> AnswerQuestionDictionary { get; }
    }

    public interface IUnderwritingHeadingDoc
    {
        IUnderwritingQuestionsDoc Questions { get; }
    }

    public interface IUnderwritingOuterHeadingDoc
    {
        IUnderwritingHeadingsDoc Headings { get; }
    }

    public interface IUnderwritingQuestionDoc
    {
        string Attribute { get; }
    }
}
