/*
 * Field state holding a coverage model, with flags for deductible visibility and whether the row
 * can be swiped.
 */
using Shared.Project;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class CoverageFieldState : BaseFieldState<BaseCoverageModel>
	{
		public CoverageFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Coverage, requiredField)
		{
		}

		public bool DeductibleVisible { get; set; }
		public bool IsSwipable { get; set; }
	}
}
