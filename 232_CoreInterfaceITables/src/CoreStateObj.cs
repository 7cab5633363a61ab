/*
 * Defines the event data and handler delegate used to announce a change of user. The arguments
 * object takes the old and new user names in its constructor and only exposes them for reading.
 */
using System;
using Core.Data.Enums;

namespace Core.Interface.ITables
{
	#region CoreStateEventArgs
	public class UserChangingEventArgs
	{
		private readonly string _oldUser;
		private readonly string _newUser;

		public UserChangingEventArgs(string oldUser, string newUser)
		{
			_oldUser = oldUser;
			_newUser = newUser;
		}

		public string OldUser
		{
			get { return _oldUser; }
		}

		public string NewUser
		{
			get { return _newUser; }
		}
	}
	#endregion

	#region Delegate Declarations
	public class CoreStateDelegates
	{
		public delegate void UserChangingHandler(object sender, UserChangingEventArgs e);
	}
	#endregion
}
