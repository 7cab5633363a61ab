/*
 * Two field states: one holds CheckboxDateData with a checkbox caption and a show-time flag, the
 * other a plain boolean checkbox.
 */
using Core.Sys;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class CheckboxDateFieldState : BaseFieldState<CheckboxDateData>
	{
		public CheckboxDateFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.CheckboxDate, requiredField)
		{
		}

		public bool ShowTime { get; set; }
		public string CheckboxTitle { get; set; }
	}

	public class CheckboxFieldState : BaseFieldState<bool>
	{
		public CheckboxFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Checkbox, requiredField)
		{
		}
	}
}
