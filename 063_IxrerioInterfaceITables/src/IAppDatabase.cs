using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// Members return states or instances bound to either the local or the remote database. The
	/// remote boolean on Connect and IsValid chooses which one is used.
	/// </summary>
	public interface IAppDatabase
  {
    /// <summary>Xm8State for the local database.</summary>
    IXm8State Xm8State { get; }

    /// <summary>Xm8State for the remote database.</summary>
    IXm8State RemoteXm8State { get; }

    /// <summary>A delegate created by RemoteStateProvider() used by the Xact Documention services for instantiating Xm8States.</summary>
    RemoteXm8StateHandler RemoteXm8StateFunction { get; }

    /// <summary>Return true the previously configured remote server was the previous version of IXRERIO than this one. Of note
    /// if the previous version of IXRERIO is in use on the server, and you're currently using v27+ this database won't necessarilly
    /// exist. There's no way to ensure that it exists as we would need to connect to it to determine this.</summary>
    bool RemoteServerIsPreviousVersion(IXm8State xm8State, DynamicProgressDelegates dynamicProgressDelegates);

		/// <summary>Environment/Service, etc. objects hold onto an IAppDatabase reference. Normally this means the interface methods of IAppDatabase changing
		/// the state of the main database is changing against the local database (if details of remote database happens to be correct, then things break).
		/// Similary if Connect() switches over to configure the remote database, then any environment/service call to access the main database is opening against
		/// remote (this needs to be tested on a per-build basis as environment is potentially different per build on build machine). This member returns an IAppDatabase
		/// that is guarenteed to be stable against creating other IAppDatabase instances, and so should be called immediately before every such call is made.
		/// Of course, for it to be useful, the target environment needs to hold on to this value instead of the live IAppDatabase, and use it BEFORE entering the environment.</summary>
		IAppDatabase GetInstance { get; }

    /// <summary>If WhatDatabase is RemoteDatabase, the configured remote server/database is connected to. Otherwise local server/database. Note, if the desired database
    /// don't exist they will be created, for the remote database, there may be few conditions which prevent the database profile specifi data being created. Should this
    /// conditional exist, the Xm8Cache Init() methods default handling/properties will still prevent use of the profile specific database, as the Database property is only
    /// pointed at the configured database if the initilization steps complete successfully without any CanNotMakeDataSelectableReason. This currenlty will preven v27.x client from
    /// doing things wrong. There's no other conditions which prevent Connect() until exception which are on par with how IXRERIO currently works (if we can't connect, or can't
    /// do anything then we can't. There's no backup in case things go wrong).</summary>
    /// <returns>TRUE if the apporpriate database is connected to. FALSE indicates that an error has occured where none of the calling process status messages indicated what the problem is. Reason
    /// can never be null and normally the cached data is configured and can provide exactly why things went wrong.</returns>
    bool Connect(bool remote, string dataPath, bool allowWizard, bool usePooling, DynamicProgressDelegates dynamicProgressDelegates, out string reason);
    
    /// <summary>This method should be called after calling ConfigureRemote() as there is more than
    /// one possible failure path returning FALSE. If False, GetSetting(Setting.Remote) should be called to retrieve the standard format of the
    /// reason for failure. remote == true checks connection to server else to the local Edditions database.</summary>
    bool IsValid(bool remote, out string reason);
  }
}
