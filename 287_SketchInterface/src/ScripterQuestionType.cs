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
        Text,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        UnlimitedNumeric,
        Title,
        // Named by 149 (Ixrerio.UI.EWD: the Valbenix items question rows), which no version of the enum held; added at the end, no number moved.
        MultAge
    }
}
