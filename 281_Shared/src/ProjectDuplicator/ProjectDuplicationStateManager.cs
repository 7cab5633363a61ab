using Shared.Interfaces;
using Shared.Managers;

namespace Shared.ProjectDuplicator
{
	/// <summary>
	/// A localstate object to handle all the management access to the preferences and the duplicationstate.
	/// </summary>
	public class ProjectDuplicationStateManager
	{
		IPreferences _preferences;
		public ProjectDuplicationStateManager()
		{
			_preferences = FactoryManager.PreferenceFactory.Create();
		}

		public bool IsProjectBeingDuplicated(string projectGuid)
		{
			return (_preferences.GetGuidBeingUsedToDuplicateProject(projectGuid) != null);
		}

		public string GetGuidBeingUsedToDuplicateProject(string projectGuid)
		{
			return _preferences.GetGuidBeingUsedToDuplicateProject(projectGuid);
		}

		public void SetGuidBeingUsedToDuplicateProject(string duplicatedProjectGuid, string originalProjectGuid)
		{
			_preferences.SetGuidBeingUsedToDuplicateProject(duplicatedProjectGuid, originalProjectGuid);
		}

	}
}
