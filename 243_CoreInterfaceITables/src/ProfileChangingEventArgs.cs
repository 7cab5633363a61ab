/*
 * Holds the old and new profile names given at construction; this class exposes neither of them.
 */
namespace Core.Interface.ITables
{
	public class ProfileChangingEventArgs
	{
		private readonly string _oldProfile;
		private readonly string _newProfile;

		public ProfileChangingEventArgs(string oldProfile, string newProfile)
		{
			_oldProfile = oldProfile;
			_newProfile = newProfile;
		}
	}
}
