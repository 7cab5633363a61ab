using System.Collections.ObjectModel;

namespace Ixrerio.MP.Proj.Model.Preferences
{
	/// <summary>
	/// The context object instantiated and populated by SystemPreferences.
	/// </summary>
	public class ECSSettings 
	{
		/// <summary>
		/// ECS Ctor
		/// </summary>
		public ECSSettings()
		{
			// Starts empty rather than null, so bindings to the item list work before the list is
			// filled.
			EcsUrlItems = new ObservableCollection<string>();
		}

		/// <summary>
		/// Gets ECS Url items
		/// </summary>
		public ObservableCollection<string> EcsUrlItems { get; internal set; }

		/// <summary>
		/// Gets and sets ECS Url
		/// </summary>
		public string EcsURL { get; set; }
	}
}
