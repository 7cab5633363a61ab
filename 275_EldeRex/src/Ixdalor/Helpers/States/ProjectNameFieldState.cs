/*
 * Text state of type ProjectName with an inline-editing flag and a view id for its edit box.
 */
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class ProjectNameFieldState : EditTextFieldState
	{
		public bool AllowEditingInline { get; set; }
		public int EditTextViewId { get; set; }

		public ProjectNameFieldState(string id, RequiredField requiredField = RequiredField.Required): base(id, requiredField, StateType.ProjectName)
		{
		}
	}
}
