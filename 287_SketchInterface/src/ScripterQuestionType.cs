namespace Sketch.Interface
{
    /// <summary>
    /// Question type for sketch export (MultipleChoiceQuestion, NumericQuestion, DateQuestion, TextQuestion)
    /// </summary>
    public enum ScripterQuestionType
    {
        /// <summary>
        /// Unknown is first, so the default value means no type was set; the others count up from 1
        /// in declaration order.
        /// </summary>
        Unknown,
        Dropdown,
        Numeric,
        Age,
        Text
    }
}
