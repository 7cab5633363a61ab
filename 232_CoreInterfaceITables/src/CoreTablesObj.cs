/*
 * Defines event data and handler delegates for two kinds of change notice: one for an instance
 * number and one for a profile name. Each arguments object takes the old and new value in its
 * constructor and exposes them through read-only properties. A handler can therefore see both
 * sides of the change but cannot alter them.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Core.Interface.ITables
{
	#region CoreTableEventArgs
	public class InstanceChangingEventArgs
	{
		private readonly int _oldInstance;
		private readonly int _newInstance;

		public InstanceChangingEventArgs(int oldInstance, int newInstance)
		{
			_oldInstance = oldInstance;
			_newInstance = newInstance;
		}

		public int OldInstance
		{
			get { return _oldInstance; }
		}

		public int NewInstance
		{
			get { return _newInstance; }
		}
	}

	public class ProfileChangingEventArgs
	{
		private readonly string _oldProfile;
		private readonly string _newProfile;

		public ProfileChangingEventArgs(string oldProfile, string newProfile)
		{
			_oldProfile = oldProfile;
			_newProfile = newProfile;
		}

		public string OldProfile
		{
			get { return _oldProfile; }
		}

		public string NewProfile
		{
			get { return _newProfile; }
		}
	}
	#endregion

	#region Delegate Declarations
	public class CoreTablesDelegates
	{
		public delegate void InstanceChangingHandler(object sender, InstanceChangingEventArgs e);
		public delegate void ProfileChangingHandler(object sender, ProfileChangingEventArgs e);
	}
	#endregion
}
