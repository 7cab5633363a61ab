/*
 * BaseOptionFieldState<T> adds an option list, spinner selection state and deselected text to a
 * typed field. SpinnerFieldState is its string version and adds field-by-field equality against
 * other states.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class BaseOptionFieldState<T> : BaseFieldState<T>, IOptionFieldState<T>
	{
		public BaseOptionFieldState(string id, StateType stateType, RequiredField requiredField)
			: base(id, stateType, requiredField)
		{
		}

		public List<T> Options { get; set; }
		public SpinnerSelectionState SelectionState { get; set; }
		public string DeselectedText { get; set; }
	}

	public class SpinnerFieldState : BaseOptionFieldState<string>, IEquatable<IState>
	{
		public SpinnerFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Spinner, requiredField)
		{
		}

		/// <summary>
		/// Any state that is not a SpinnerFieldState compares unequal. Val and the string fields
		/// compare by value, but Options compares list references, so two lists with equal contents
		/// differ. ViewId, RequiredField and StateType are not compared.
		/// </summary>
		public bool Equals(IState other1)
		{
			if (!(other1 is SpinnerFieldState other))
			{
				return false;
			}

			return Id == other.Id &&
			       Val == other.Val &&
				   Options == other.Options &&
			       Visible == other.Visible &&
			       Required == other.Required &&
			       ReadOnly == other.ReadOnly &&
			       Format == other.Format &&
			       Error == other.Error &&
			       Title == other.Title &&
			       SelectionState == other.SelectionState &&
			       DeselectedText == other.DeselectedText;
		}
	}
}
