using Core.Sys.NoRes;
using Core.Data;
using Core.Interface.ITables;
using System;

namespace Core.Busi.XCMil
{
	/// <summary>
	/// Contains a thread-safe singleton MILSearchRouter for the current CoreState.
	/// </summary>
	public static class GlobalXCMILSearch
	{
		/// <summary>
		/// Written only inside Initialize under _initLock, so it is assigned at most once; reads
		/// are not locked.
		/// </summary>
		private static MILSearchRouter _milSearch;

		public static MILSearchRouter MILSearch
		{
			get
			{
				if (_milSearch != null)
				{
					return _milSearch;
				}

				// Callers must call Initialize first; there is no lazy creation here.
				Log.WriteLog("GlobalXCMILSearch not initialized, call GlobalXCMILSearch.Initialize(...) Throwing InvalidOperationException");
				throw new InvalidOperationException("GlobalXCMILSearch not initialized, call GlobalXCMILSearch.Initialize(...)");
			}
		}

		public static bool IsInitialized
		{
			get { return _milSearch != null; }
		}

		private static readonly object _initLock = new object();

		/// <summary>
		/// Initializes <see cref="GlobalXCMILSearch"/>. If already initialized, an additional initializaiton will be skipped.
		/// </summary>
		public static void Initialize([NotNull] ICoreState coreState)
		{
			lock (_initLock)
			{
				// Repeat calls keep the first router, so a later coreState is ignored.
				if (_milSearch != null) return;

				_milSearch = new MILSearchRouter(new MILSearchProperties(coreState));
			}
		}
	}
}

//END OF FILE
