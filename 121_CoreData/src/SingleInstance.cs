using System;
using System.Threading;

namespace Core.Data
{
	/// <summary>
	/// Static Utility class.  We use this class to determine of important apps are running (XW DAEMON) and whether we should start our own.
	/// </summary>
	public static class SingleInstance
	{
		private static Mutex _singleInstanceMutex;

		#region singleton access
		private static bool _doSetup = true; // prevent re-setups
		private static bool _isFirst;
		/// <summary>
		/// Gets whether this is the first instance of the application.<para/>
		/// Creates my mutex, this allows me to determine if I am the first instance.
		/// </summary>
		public static bool IsFirstInstance()
		{
			// Setup runs only once per process. Later calls return the cached result even if the
			// other instance has since exited.
			if (_doSetup)
			{
				_doSetup = false;
				_isFirst = Setup();
			}
			return _isFirst;
		}

		public static bool CheckInstance()
		{
			// A process that was not first can retry to take ownership. It waits up to one second
			// each call, and only after IsFirstInstance has created the mutex.
			if (!_isFirst)
			{
				try
				{
					_isFirst = _singleInstanceMutex.WaitOne(1000); // wait up to 1 second
				}
				catch (AbandonedMutexException)
				{
					// exit the mutex because the other instance has closed
					_isFirst = true;
				}
				catch
				{
					_isFirst = false;
				}
			}
			return _isFirst;
		}
		/// <summary>
		/// Setup the first instance access. Return true if this is the first execution on this machine.
		/// </summary>
		/// <returns></returns>
		private static bool Setup()
		{
			// Create my mutex ID, which is also the ID used on the machine to determine if I'm the first instance
			string mutexID = string.Format("364D2E92-135F-4802-8A46-95374C74F399-{0}", ApplicationData.ApplicationID);
			// is a special historical version, run of on our own per version
			if (VersionData.IsHistoricalVersion)
				mutexID = string.Format("{0}-{1}.{2}", mutexID, BuildNo.MAJOR_VERSION, BuildNo.MINOR_VERSION);

			bool result;

			// initiallyOwned is true, but ownership is granted only when result is true, meaning
			// the mutex was newly created.
			_singleInstanceMutex = new Mutex(true, mutexID, out result);
			AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;

			return result;
		}

		static void CurrentDomain_ProcessExit(object sender, EventArgs e)
		{
			if (_singleInstanceMutex != null)
				_singleInstanceMutex.Close();
		}
		#endregion
	}
}
