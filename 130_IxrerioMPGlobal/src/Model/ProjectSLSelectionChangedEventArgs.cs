using System;

namespace Ixrerio.MP.Global.Model
{
	/// <summary>
	/// The project now selected in the project smart list: its name, profile and the user it is assigned to.
	/// </summary>
	public class ProjectSLSelectionChangedEventArgs : EventArgs
	{
		public ProjectSLSelectionChangedEventArgs(string projCode, string profile, string user)
		{
			ProjCode = projCode;
			Profile = profile;
			User = user;
		}

		public string ProjCode { get; private set; }
		public string Profile { get; private set; }
		public string User { get; private set; }
	}
}
