/*
 * Field state whose value is a list of strings; Options describe the checkboxes offered.
 */
using System.Collections.Generic;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class MultiCheckboxFieldState : BaseFieldState<List<string>>
	{
		public MultiCheckboxFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.MultiCheckbox, requiredField)
		{
		}

		public List<MultiCheckboxOptionData> Options { get; set; }
	}
}
