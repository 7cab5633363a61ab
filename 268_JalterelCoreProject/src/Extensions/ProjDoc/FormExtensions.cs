/*
 * Walks a form's sections, then their question groups, then each group's questions in dictionary
 * value order, lazily yielding every question whose Type matches. Because it is an iterator,
 * nothing runs until the result is enumerated, and each enumeration walks the form again.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.Forms.Old;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static partial class FormExtensions
    {
        public static IEnumerable<IFormQuestion> FindAllQuestionsOfType(this IForm form, QuestionType typeToFind)
        {
            foreach (IFormSection section in form.Sections.Values)
            {
                foreach (IFormQuestionGroup  questionGroup  in section.QuestionGroups.Values)
                {
                    foreach (IFormQuestion  question  in questionGroup.Questions.Values)
                    {
                        if (question.Type == typeToFind)
                        {
                            yield return question;
                        }
                    }
                }
            }
        }
    }
}
