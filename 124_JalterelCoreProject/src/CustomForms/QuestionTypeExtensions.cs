/*
 * Classifies question types as selectable. The five choice-style types listed return true, and
 * every other value, including any value not listed, returns false.
 */
namespace Jalterel.Core.Project.CustomForms
{
    public static class QuestionTypeExtensions
    {
        public static bool IsSelectable(this QuestionType @this)
        {
            switch (@this)
            {
                case QuestionType.Select:
                case QuestionType.Bool:
                case QuestionType.MultipleSelect:
                case QuestionType.RadioButtonSingleSelect:
                case QuestionType.Checkbox:
                    return true;
            }

            return false;
        }
    }
}
