using System.Collections.Generic;
using Jalterel.Core.Project.CustomForms;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Query helpers over custom form structures.
    /// </summary>
    public static partial class FormExtensions
    {
        /// <summary>
        /// Returns every question of the given type from all sections and question groups of the form
        /// </summary>
        /// <param name="form"></param>
        /// <param name="typeToFind"></param>
        /// <returns></returns>
        public static IEnumerable<IFormQuestion> FindAllQuestionsOfType(this IForm form, QuestionType typeToFind)
        {
            // Visits every section, then every question group, then every question, in dictionary
            // value order. It is lazy, so nothing is walked until the result is enumerated.
            foreach (IFormSection section in form.Sections.Values)
            {
                foreach (IFormQuestionGroup questionGroup in section.QuestionGroups.Values)
                {
                    foreach (IFormQuestion question in questionGroup.Questions.Values)
                    {
                        // Questions are matched by exact type only.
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
