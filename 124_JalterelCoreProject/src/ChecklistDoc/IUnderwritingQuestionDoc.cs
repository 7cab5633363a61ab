/*
 * Defines one underwriting question: attribute, line number, default answer, description and
 * whether the answer is free text.
 */
using System;

namespace Jalterel.Core.Project.ChecklistDoc
{
    public interface IUnderwritingQuestionDoc
    {
        string Attribute { get; set; }
        int LineNumber { get; set; }
        string DefaultAnswer { get; set; }
        string Description { get; set; }
        bool IsTextAnswer { get; set; }
    }
}
