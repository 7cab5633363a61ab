namespace Ixrerio.Data.CustomForms
{
	/// <summary>
	/// Members take implicit values from their position, so inserting or reordering one shifts
	/// every later number and changes what stored values mean.
	/// </summary>
	public enum QuestionType
	{
		String,  // add all question types to the end (otherwise it sometimes jumbles up the display order)
		Bool,
		Int,
		Double,
		Currency,
		Percent,
		Select,
		MultipleSelect,
		Date,
		DateTime,
		DateMonth,
		Expression,
		MultiLineString,
		Image,
		Signature,
		Measurement,
		Label,
		RadioButtonSingleSelect,
		Checkbox,
	}
}
