/*
 * Holds the optional core state and picks the search route: Online only when the current network
 * state reports a preferred connection, and None otherwise, including when there is no network
 * state.
 */
using Core.Sys.NoRes;
using Core.Interface.ITables;

namespace Core.Busi.XCMil
{
	public class MILSearchProperties
	{
		public MILSearchProperties(ICoreState coreState = null)
		{
			CoreState = coreState;
		}

		[CanBeNull]
		public ICoreState CoreState { get; private set; }

		public MILSearchRoute CurrentSearchRoute
		{
			get
			{
				return ((INetworkState)InternetConnection.Current)?.HasPreferredConnection == true
							? MILSearchRoute.Online
							: MILSearchRoute.None;
			}
		}

		public enum MILSearchRoute
		{
			None,
			Online
		}
	}
}
