/*
 * Reports whether a question type is one of the five choice types: Select, Bool, MultipleSelect,
 * RadioButtonSingleSelect or Checkbox.
 */
namespace Ixrerio.Data.CustomForms
{
    public static class QuestionTypeExtensions
    {
        public static bool IsSelectable(this QuestionType @this)
        {
            return @this == QuestionType.Select || @this == QuestionType.Bool || @this == QuestionType.MultipleSelect || @this == QuestionType.RadioButtonSingleSelect || @this == QuestionType.Checkbox;
        }
    }
}
