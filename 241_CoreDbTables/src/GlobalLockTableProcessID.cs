/*
 * Lazily creates a single LocksTableProcessID on the first read of Current and returns that
 * instance afterward.
 */
namespace Core.Db.Tables
{
	public class GlobalLockTableProcessID
	{
		static ILocksTableProcessID _locksTableProcessID = null;
		public static ILocksTableProcessID Current
		{
			get
			{
				if (_locksTableProcessID == null) {
					_locksTableProcessID = new LocksTableProcessID();
				}
				return _locksTableProcessID;
			}
		}
	}
}
