/*
 * Builds on the non-generic base, so its value is an untyped object alongside its option list.
 */
using System.Collections.Generic;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class OptionsFieldState : BaseFieldState
	{
		public OptionsFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Options, requiredField)
		{
		}

		public IEnumerable<OptionData> Options { get; set; }
	}
}
