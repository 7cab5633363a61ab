/*
 * EditTextFieldState carries the text-input settings. The email and masked-string subclasses only
 * swap in their own StateType, and masked strings add a word-capitalization flag.
 */
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class EditTextFieldState : BaseFieldState<string>
	{
		public int MaxLength { get; set; }
		public bool AllCaps { get; set; }
		public int InputType { get; set; }
		public bool IsDebounceEnabled { get; set; }

		/// <summary>
		/// Single-line is the starting value; other settings start at their type defaults.
		/// </summary>
		public bool IsSingleLine { get; set; } = true;
		public int DecimalPlaces { get; set; }

		public EditTextFieldState(string id, RequiredField requiredField = RequiredField.Required, StateType stateType = StateType.EditText)
			: base(id, stateType, requiredField)
		{
			// InputType starts at -1 rather than 0 until a caller assigns one.
			InputType = -1;
		}
	}

	public class EmailFieldState : EditTextFieldState
	{
		public EmailFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, requiredField, StateType.Email)
		{
		}
	}

	public class MaskedStringFieldState : EditTextFieldState
	{
		public MaskedStringFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, requiredField, StateType.MaskedString)
		{
		}

		public bool TextCapWordsInputType { get; set; }
	}
}
