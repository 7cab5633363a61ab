namespace Core.UI
{
	/// <summary>
	/// An edit box that filters what is typed or pasted (ValidatorTextBox); FieldValidatorUtils reads
	/// and sets its limits.
	/// </summary>
	public interface IValidatorEdit
	{
		int MaxLength { get; set; }
		bool AllowLetters { get; set; }
		bool AllowNumbers { get; set; }
		bool AllowAllSpecialChars { get; set; }
		char[] AllowedSpecialChars { get; set; }
	}
}
