namespace Jalterel.Core.Project.CustomForms.Json.Enums
{
	/// <summary>
	/// Stored answer kinds; the numeric values are persisted and must stay fixed.
	/// </summary>
	public enum AnswerType
	{
		Ignore = 0,
		Text = 1,
		Int = 2,
		Double = 3,
		Date = 4,
		SingleSelection = 5,
		MultiSelection = 6,
		Signature = 7,
        ImageAttachments = 8,
        // Named by 018, which no version of the enum held; added at the end, no number moved.
        Repeater = 9,
    }
}
