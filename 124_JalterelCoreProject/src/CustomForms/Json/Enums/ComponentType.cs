namespace Jalterel.Core.Project.CustomForms.Json.Enums
{
	/// <summary>
	/// Control component kinds; the numeric values are persisted and must stay fixed.
	/// </summary>
	public enum ComponentType
	{
		TextBlock = 0,
		TextBox = 1,
		Radio = 2,
		Checkbox = 3,
		Dropdown = 4,
		Date = 5,
		Number = 6,
		Signature = 7,
		AttachImage = 8,
		Expression = 9,
		Header = 10,
		// Named by 018, which no version of the enum held; added at the end, no number moved.
		Repeater = 11,
		TextArea = 12,
		Paragraph = 13,
		SwitchButton = 14,
    }
}
