using System;
using System.Collections.Generic;
using Core.Sys;
using Core.UI;
using System.Windows.Forms;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Core.Data;
using Ixrerio.Data.Res;
using Core.UI.XactNet;
using Core.UI.VelmeRo;
using Core.MP.Model;
using Core.MP.XactNet.Presenter;
using Core.MP.VelmeRo.Presenter;
using Core.MP.XactNet.Model;
using Core.MP.VelmeRo.Model;
using Core.Busi.XactNet;
using Core.Busi.VelmeRo;
using Core.Interface.ITables;
using Ixrerio.Busi.PL;
using Core.Busi;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Core.Busi.SmartObjects;
using System.Collections;
using Core.Win32;


namespace Ixrerio.UI.DataTransfer
{
	public class XactNetConnect
	{
		/// <summary>
		/// Highest program update version the user was already asked about in this process. -1
		/// means not asked yet.
		/// </summary>
		private static int _alreadyAsked = -1;


		/// <summary>
		/// Installs profiles that are valid for the company but not yet in the profiles list.
		/// Registration is required. If nothing new is known, a connection is run first to change
		/// the installed profiles, and then the setup follows.
		/// </summary>
		public static bool InstallNewProfiles( string profilesToInstall, IXm8State xm8State, IWin32Window parent, out int installed, XfrDelegates xfrDelegates )
		{
			installed = 0;
			try
			{
                int profilesToProcess = 0;
                List<string>  	profiles;
                List<int> 		ids;
                // Counted before registration, because registration itself can install the
                // profiles of a new company.
                if( GetNewProfiles( xm8State.CoreTables, parent, out profiles, out ids ) )
                    profilesToProcess = profiles.Count;

				bool isRegistered = IsRegisteredWithXactNet( xm8State, parent, true, xfrDelegates );
				if( CheckForShutdown( parent, xfrDelegates ) )
					return false;
                if( ! isRegistered )
                {
                    MessageBoxOld.Info( parent, RS.REGISTER_JALTEREL_TO_INSTALL_PROFILES );
                    return false;
                }

                if( profilesToProcess == 0 )
                {
                    // Counted again because registering may have added profiles since the first
                    // count.
                    if( GetNewProfiles( xm8State.CoreTables, parent, out profiles, out ids ) )
                        profilesToProcess = profiles.Count;
                    if( profilesToProcess == 0 )
                    {
				        // The registration flag is reused here to hold the result of the install
				        // run.
				        isRegistered = Core.UI.VelmeRo.GetInst.Run( parent, xm8State,  xfrDelegates == null ? null : xfrDelegates.ConnectionResults, Core.Data.XactNet.InstallFlags.AllOptions,
						    false, RS.CHANGING_INSTALLED_PROFILES, RS.CHANGE_INSTALLED_PROFILES, true, profilesToInstall, null);

				        if( CheckForShutdown( parent, xfrDelegates ) )
					        return false;

                        if( ! isRegistered )
                            return false;
                    }
                }

                return SetupNewProfiles( parent, xm8State, out installed, xfrDelegates );
			}
			catch( Exception exception )
			{
                MessageBoxOld.SeriousError(parent, RS.UNABLE_TO_INSTALL_NEW_PROFILES + "\n\n" + exception.Message);
				return false;
			}

		}

        /// <summary>
        /// Lists the codes and IDs of valid profile records whose codes are not in the installed
        /// Profiles list. Both lists stay in step by index. They are always non-null, even on
        /// failure.
        /// </summary>
        private static bool GetNewProfiles( [NotNull] ICoreTables coreTables, IWin32Window parent, out List<string> profiles, out List<int> ids )
        {
            profiles = new List<string>();
            ids      = new List<int>();

            try
            {
                // coreTables is dereferenced before its null test, so a null argument throws and
                // lands in the catch.
                ILists lists = coreTables.Lists;
                if( coreTables == null || lists == null )
                    return false;

                SysDictionary<string>  currentProfiles    = new SysDictionary<string>();
                string[]               installedProfiles  = lists.GetItems( ListsType.InstalledProfiles );
                foreach( string profile in installedProfiles )
                        currentProfiles.AddIfNotExists( profile );

                string code;
                IEnumerable<JoinedProfileRecord>  validProfiles = coreTables.GetValidProfileRecs();
                foreach( JoinedProfileRecord profile in validProfiles )
                {
                    code = profile.Profile.Code;
                    if( ! currentProfiles.Contains( code ) )
                    {
                        profiles.Add( code );
                        ids.Add( profile.Profile.ID );
                    }
                }

                return true;
            }
            catch( System.Exception exception )
            {
                MessageBoxOld.SeriousError( parent, RS.UNABLE_TO_RETRIEVE_NEW_PROFILES + "\n\n" + exception.Message );
                return false;
            }
        }

		/// <summary>
		/// Unpacks profile files and copies profile data for each new profile. On failure every new
		/// InstalledProfile row is deleted, so the profiles are offered again next time. On success
		/// a restart is requested.
		/// </summary>
		public static bool SetupNewProfiles( IWin32Window parent, [NotNull] IXm8State xm8State, out int installed, XfrDelegates xfrDelegates )
		{
			installed = 0;
			try
			{
                if( xm8State == null || xm8State.Xm8Tables == null )
                    return false;

                ICoreTables coreTables = xm8State.CoreTables;
                if( coreTables == null || coreTables.Lists == null )
                    return false;

                List<string> profiles;
                List<int> ids;
                if( ! GetNewProfiles( coreTables, parent, out profiles, out ids ) )
                {
                    MessageBoxOld.WarningNoParent(RS.UNABLE_TO_DETERMINE_NEW_PROFILES);
                    return false;
                }
				
                bool ret = true;
                int profilesToProcess = profiles.Count;
               
                if( profilesToProcess > 0 )
                {
                    // Copy the necessary files down for all new profiles... 
                    ret = UnpackageProfileSpecificFiles( parent, xm8State, xfrDelegates == null ? null : xfrDelegates.DynamicProgressDelegates );
           			if( ! ret )
                        MessageBoxOld.WarningNoParent(RS.UNABLE_TO_INSTALL_PROFILE_DATA);
                    
                    if( ret )
                    {
                        // Additions go to a filtered copy of the Profiles list, not to
                        // coreTables.Lists directly.
                        ILists lists  = coreTables.Lists.ConstructFilteredCopy( ListsType.InstalledProfiles );

                        string profileCode;
                        for( int i = 0; i < profilesToProcess; i++ )
                        {
                            profileCode = profiles[i];
                            AddOldStyleConfigIni( profileCode, coreTables );
				            ret = xm8State.Xm8Tables.CopyProfile( xm8State.BaseInstance, xm8State.Instance, "", profileCode );
				            if( ! ret )
				            {
                                MessageBoxOld.WarningNoParent(RS.UNABLE_TO_SETUP_DATA_FOR_PROFILE(profileCode));
                                // Stops at the first profile that fails. The rollback below then
                                // deletes all new profile IDs, including those already copied.
                                break;
				            }
                            if( ! lists.ItemExists( profileCode ) )
                                lists.AddItem( profileCode );
                        }
                    }
                    // ret is false here either when unpacking failed or when a profile copy
                    // failed.
                    if( ! ret )
                    {
                        IInstalledProfile installedProfiles = coreTables.InstalledProfile;
                        for( int i = 0; i < profilesToProcess; i++ )
				            installedProfiles.Delete( ids[i] );
                    }
                    else
                    {
                        // The new profiles are staged before accepting smart objects, so only
                        // these profiles get their updates.
                        SmartObjectManagerBusi.SetProfilesToProcess( profiles );
                        SmartObjectManager.AcceptSmartObjectsForceUI( xm8State, parent, xfrDelegates);

                        // look for any new xactnetupdate smart objects and then connect to download them
                        string reason;
                        if( ! CheckForXactNetUpdates( SmartObjectManagerBusi.ProfilesToProcess, false, parent, xm8State, xfrDelegates, out reason) )
                        {
                            MessageBoxOld.WarningNoParent( reason );
                            return false;
                        }

                        installed = profilesToProcess;

                        if(installed > 0)
                        {
                            // shutdown and restart after adding new profile
                            ShutdownInfo shutdownInfo = ( xfrDelegates == null ? null : xfrDelegates.ConnectionResults.ShutdownInfo );
                            if( shutdownInfo != null )
                            {
                                // A restart is needed so the newly installed profiles get loaded.
                                shutdownInfo.SetShutdown( ShutdownReason.ReinstallRestart );
                                shutdownInfo.Restart      = true;
                            }
                        }
                    }
                }
            
				return ret;
			}
			catch( Exception exception )
			{
                MessageBoxOld.SeriousError(parent, RS.UNABLE_TO_CONFIGURE_NEW_PROFILES + "\n\n" + exception.Message);
				return false;
			}

		}

        public static bool UnpackageProfileSpecificFiles( IWin32Window parent, ICoreState coreState, DynamicProgressDelegates dynamicProgressDelegates)
        {
            // The progress window is opened before try, so finally closes it even when unzipping
            // throws.
            IDynamicProgress dynamicProgress = dynamicProgressDelegates == null ? null : dynamicProgressDelegates.OnOpenDynamicProgress();
            try
            {
                DataZip dataUnzip = new DataZip() { Progress = dynamicProgress };
                string filesToUnzipPath = Paths.SoftwareCorePath;
                // The company type is passed as its numeric value in text form, to choose which
                // profile files get unzipped.
                string company          = ((int)coreState.CompanyType).ToString();
                string badFile;
                string unzipPath        = Paths.GetInboxPath( coreState.Instance );
                bool   success          = dataUnzip.UnzipProfileFiles( filesToUnzipPath, unzipPath, company, out badFile );
                if( ! success )
                {
                    string message = Core.Data.Res.RS.UNABLE_UNPACKAGE_PROFILE_DATA_FILES( badFile );
                    MessageBoxOld.SeriousError(parent, message);
                }

                return success;
            }
            catch( Exception exception )
            {
                MessageBoxOld.SeriousError(parent, RS.UNABLE_TO_UNPACKAGE_PROFILE_SPECIFIC_FILES + "\n\n" + exception.Message);
                return false;
            }
            finally
            {
                if( dynamicProgressDelegates != null )
                    dynamicProgressDelegates.OnCloseDynamicProgress( dynamicProgress );
            }

        }

        public static void AddOldStyleConfigIni(string profileCode, ICoreTables coreTables)
        {
            // Only this one profile code gets a config.ini with an EXPORT location under its
            // profile folder.
            if( profileCode == "5M" )
            {
                string folder  = coreTables.ProfileMethods.GetProfileFolder(profileCode);
                string profilePath = System.IO.Path.Combine( Paths.DataXM8ProfilesPath, folder );
                string configIni   = System.IO.Path.Combine( profilePath, "config.ini" );

                Kernel32.WritePrivateProfileString( "location", "EXPORT", profilePath, configIni );
            }
        }

        public static bool CheckForXactNetUpdates(List<string> profiles, bool forceProfilesToUpdate, IWin32Window parent, IXm8State xm8State, XfrDelegates xfrDelegates, out string   reason)
        {
            reason = "";

            // ProfilesToProcess and ForceProfilesToUpdate are static shared state. They are saved
            // here and restored in finally, so the override lasts only for this check, even on
            // early returns or exceptions.
            List<string>    savedProfilesToProcess = SmartObjectManagerBusi.ProfilesToProcess;
            bool            savedForceProfiles     = SmartObjectManagerBusi.ForceProfilesToUpdate;

            try
            {
                SmartObjectManagerBusi.ProfilesToProcess     = profiles;
                SmartObjectManagerBusi.ForceProfilesToUpdate = forceProfilesToUpdate;
                CheckForLocalCopiesOfXactNetUpdates( xm8State, parent, xfrDelegates );

                if( xfrDelegates != null && xfrDelegates.ShuttingDown)
                {
                    // Shutdown can be requested while local update copies are being accepted. The
                    // shutdown message becomes the reason given to the caller.
                    reason  = xfrDelegates.ConnectionResults.ShutdownInfo.Message;
                    return false;
                }

                bool isRegistered = XactNetUtils.IsRegistered( xm8State );
                if( XactNetConnect.CheckForShutdown( parent, xfrDelegates ) )
                {
                    reason  = xfrDelegates == null  ?  String.Empty  :  xfrDelegates.ConnectionResults.ShutdownInfo.Message;
                    return false;
                }

			    if( ! isRegistered )
                {
                    reason  = Ixrerio.Data.Res.RS.NOT_REGISTERED_WITH_XACTNET;
                    return false;
                }

                IDynamicProgress dynamicProgress = (xfrDelegates == null ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress() );
                bool connect;
                try
                {
                    // Both false, so inventory of MIL and service packs is turned off for these
                    // update-only connections.
                    connect = Connect( false, false, parent, dynamicProgress, xm8State, xfrDelegates );  // don't allow MIL or service packs here
                }
                finally
                {
                    if( xfrDelegates != null )
                        xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress( dynamicProgress );
                }

                if( xfrDelegates != null && xfrDelegates.ShuttingDown)
                {
                    reason = xfrDelegates.ConnectionResults.ShutdownInfo.Message;
                    return false;
                }
			 
                if( ! connect )
                {
                    reason = Ixrerio.Data.Res.RS.UNABLE_TO_PROCESS_XACTCENTRAL_INBOX( ApplicationData.GetApplicationForDisplay() );
                    return false;
                }

                int numDocs;
                // A second connection runs only when older pending data updates were queued on the
                // server, which the first connection could not have fetched.
                if( ! VelmeRoUtils.RequestOldPendingDataUpdates( xm8State, out numDocs, out reason ) )
                    return false;

                if( numDocs > 0 )
                {
                    dynamicProgress  = (xfrDelegates == null ? null : xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress() );
                    try
                    {
                        connect = Connect( false, false, parent, dynamicProgress, xm8State, xfrDelegates );  // don't allow MIL or service packs here
                    }
                    finally
                    {
                        if( xfrDelegates != null )
                            xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress( dynamicProgress );
                    }

                    if( xfrDelegates != null && xfrDelegates.ShuttingDown)
                    {
                        reason = xfrDelegates.ConnectionResults.ShutdownInfo.Message;
                        return false;
                    }
			 
                    if( ! connect )
                    {
                        reason = Ixrerio.Data.Res.RS.UNABLE_TO_PROCESS_XACTCENTRAL_INBOX( ApplicationData.GetApplicationForDisplay() );
                        return false;
                    }
                }
            }
            catch( Exception exception )
            {
            	MessageBoxOld.SeriousError(parent, Ixrerio.Data.Res.RS.UNABLE_TO_CHECK_FOR_LORDEVEX_UPDATES + "\n\n" + exception.Message);
                return false;
            }
            finally
            {
                SmartObjectManagerBusi.ProfilesToProcess     = savedProfilesToProcess;
                SmartObjectManagerBusi.ForceProfilesToUpdate = savedForceProfiles;
            }

            return true;
        }

        private static bool CheckForLocalCopiesOfXactNetUpdates( [NotNull] IXm8State xm8State, IWin32Window parent, XfrDelegates xfrDelegates )
        {
            try
            {
                if( xm8State == null || xm8State.CoreTables == null || xm8State.CoreTables.ProgramUpdate == null )
                    return false;

                // Stored program updates are written back to the inbox so they can be accepted as
                // smart objects without connecting.
                List<ProgramUpdateSelectionItem> progUpdtsList = xm8State.CoreTables.ProgramUpdate.GetSelectionItems( ProgramUpdateTypeEnum.Unknown );
                // A null list means nothing is stored, which counts as success.
                if( progUpdtsList == null )
                    return true;

                int badCount, readCount;
                badCount = readCount = 0;
                ProgramUpdateTypeEnum progUpdateType;
                ProgramUpdatesDoc progUpdatesDoc;
                foreach( ProgramUpdateSelectionItem progUpdtItem in progUpdtsList )
                {
                    progUpdateType = progUpdtItem.Type;
                    if( ! xm8State.CoreTables.ProgramUpdate.Get( progUpdateType, progUpdtItem.Id, out progUpdatesDoc ) )
                        ++badCount;
                    else if( ! progUpdatesDoc.WriteAllFiles( Paths.GetInboxPath( xm8State.Instance ) , true) )
                        ++badCount;
                    else
                        ++readCount;
                }

                // Acceptance runs only when at least one document was written. The result is true
                // only when every item was read and written and the accept step succeeded.
                if( readCount > 0 )
                {
                    if( ! SmartObjectManager.AcceptSmartObjectsForceUI( xm8State, parent, xfrDelegates ) )
                        ++badCount;
                }
				
			    return (badCount == 0);
            }
            catch( Exception exception )
            {
            	MessageBoxOld.SeriousError(parent, Ixrerio.Data.Res.RS.UNABLE_TO_CHECK_FOR_LORDEVEX_UPDATES + "\n\n" + exception.Message);
                return false;
            }
        }

        
		public static bool IsRegisteredWithXactNet( IXm8State xm8State, IWin32Window owner, bool blockShutdown, XfrDelegates xfrDelegates)
		{
		    if( XactNetUtils.IsRegistered( xm8State ) )
		        return true;

            if( !xm8State.XCUserData.DontAsk )
            {
                //  hide for NET companies
                if( xm8State.CompanyType != CompanyTypeEnum.XactNet
                    && xm8State.IsAvailable( AvailableEnum.RegisterWithXactNet ) )
                {
                    Ixrerio.UI.Global.AskRegisterView askWindow = new Ixrerio.UI.Global.AskRegisterView();
                    Ixrerio.MP.Global.Model.AskRegisterModel askRegisterModel = new Ixrerio.MP.Global.Model.AskRegisterModel( xm8State );
                    Ixrerio.MP.Global.Presenter.AskRegisterPresenter askRegisterPresenter = new Ixrerio.MP.Global.Presenter.AskRegisterPresenter( askRegisterModel );
                    if( owner != null )
                        askWindow.SetOwner( owner );
                    askWindow.ShowDialog( askRegisterPresenter );
                    if( askRegisterPresenter.DialogResult == Result.Yes )
                        return Register( xm8State, owner, xfrDelegates );
                }
            }
			
			return false;
		}


		/// <summary>
		/// Returns true to keep the current address. NET companies never keep it, and other
		/// companies keep it unless the user confirms that they want to register again.
		/// </summary>
		private static bool KeepCurrentAddress( [NotNull] IXm8State xm8State, IWin32Window owner )
		{
			if( xm8State.CompanyType == CompanyTypeEnum.XactNet )
				return false;

			if (MessageBoxNew.YesNoQuestion((UIElement)null, RS.IDS_MSG_SURE_REREGISTER ) == Result.Yes)
				return false;
			else
				return true;
		}

		private static bool RunRegistration( [NotNull] IXm8State xm8State, [NotNull] XfrXactNet xactNet, IWin32Window owner, ConnectionResults connectionResults )
		{
			try
			{
			    if( xm8State == null || xactNet == null )
				    return false;

				// A registration-only protocol, with inventory skipped and no upload or download.
				ProtocolParams protocolParms = new ProtocolParams( LicenseStyleEnum.Install, RegisterStyleEnum.Manual, InventoryStyleEnum.Skip, UploadDownloadStyleEnum.Skip);
				StandardClientView stdClient = new StandardClientView();
				ConnectionParams connectionParms = new ConnectionParams( protocolParms, OutboxFlagEnum.IncludeSmartObjs, RequestForUsersEnum.All, SmartObjectTypeEnum.Unknown, "" );
				StandardClientPresenter sclPres = xactNet.GetClient( ClientStyleEnum.Normal, connectionParms, connectionResults );
				stdClient.Initialize( sclPres );
				
                if( xm8State.CompanyType == CompanyTypeEnum.XactNet )
	                sclPres.SideWin = true;

				stdClient.SetOwner( owner);
				// Anything other than true, including a closed or cancelled dialog, counts as not
				// registered.
				if( stdClient.ShowDialog( false) != true )
					return false;

				if( sclPres.RegistrationSucceeded )
				{
                    // The success message is not shown when a wrapper process started the
                    // application.
                    if( !ApplicationData.IsStartedByXiWrapper )
					 MessageBoxOld.Info( owner, Core.Data.Res.RS.REGISTRATION_WAS_SUCCESSFUL);
					return true;
				}
				else
					return false;
			}
			catch(Exception exception)
			{
				MessageBoxOld.SeriousError(owner, RS.UNABLE_TO_REGISTER_WITH_LORDEVEX + "\n\n" + exception.Message );
				return false;
			}
		}

		/// <summary>
		/// For NET companies, returns true when the current registration should stand. A
		/// workstation registers again only when firsttime.ini holds a different non-empty address.
		/// Any other machine must have an address of its upper-cased computer name plus ".SF27", or
		/// false is returned.
		/// </summary>
		private static bool CheckSFServerAddress( [NotNull] IXm8State xm8State, bool isTemporary, string address, IWin32Window owner)
		{
			string		tempStr;
            
			if( xm8State.CompanyType == CompanyTypeEnum.XactNet )
			{
			    bool    reregister;
			    
			    reregister = false;
			    if( ApplicationData.IsWorkStation )
			    {
			        if( !String.IsNullOrEmpty( Paths.SoftwareCorePath ) )
			        {
                        string  oldAddress;
			            string  fullPath;
			            
			            oldAddress = String.Empty;
			            fullPath   = System.IO.Path.Combine(Paths.SoftwareCorePath, "firsttime.ini" );
			            
			            if( IniFile.GetValue( fullPath, "Setup", "XactNet Register", ref oldAddress, out tempStr ) )
			                if( ( oldAddress.Length > 0 ) && ( oldAddress != address ) )
                                reregister  = true;
                    }
                }
                else
                {
                    if( address != string.Concat( ApplicationData.ComputerName.ToUpper(), ".SF27" ) )
                        return false;
			    }
			    
			    if( ! reregister )
			    {
				 if( ! isTemporary )
				     MessageBoxOld.Info( owner, RS.IDS_MSG_ALREADY_REREGISTER );
				 return true;
			    }
			}
			// Non-NET companies always return false here, so the normal registration flow goes on.
			return false;
		}
		private static bool Register( [NotNull] IXm8State xm8State, IWin32Window parent, XfrDelegates xfrDelegates)
		{
			try
			{
			    if( xm8State == null )
			        return false;

				// A user code without XactNet privilege blocks registration. An empty user code
				// skips this check.
				if (!String.IsNullOrEmpty(xm8State.UserCode) && !xm8State.IsAvailable(AvailableEnum.XactNetUser))
				{
					MessageBoxOld.Info( parent, RS.IDS_ERR_NO_XACTNET_PRIVILEGES);
					return false;
				}

				bool isTemporary;
				string address = IniFileRecord.GetXactNetAddress(xm8State.CoreTables, out isTemporary);
				if(CheckSFServerAddress(xm8State, isTemporary, address, parent))
					return true;

				// A stored permanent address asks before replacing it. A temporary or empty
				// address goes straight to registration.
				if (isTemporary == false && !String.IsNullOrEmpty(address))
				{
					if (KeepCurrentAddress( xm8State, parent) == true)
						return true;
				}

				XfrXactNet xactNet = new XfrXactNet( xm8State);
				if( RunRegistration( xm8State, xactNet, parent, xfrDelegates == null ? null :  xfrDelegates.ConnectionResults) == false)
					return false;	// bad registration

				// Registration can succeed and still not leave a valid company number, so this is
				// checked again.
				if( XactNetUtils.IsRegistered( xm8State) == false)	// must not be a new valid company #
					return false;

                // load any profiles that are new for this new company 
                int installed;
                if( SetupNewProfiles( parent, xm8State, out installed, xfrDelegates ) == false )
					return false;			
                    
                return true;
			}
			catch(Exception exception)
			{
				MessageBoxOld.SeriousError(parent, RS.UNABLE_TO_REGISTER_WITH_LORDEVEX + "\n\n" + exception.Message );
				return false;
			}
            
		}


		/// <summary>
		/// Accepts leftover smart objects, runs one connection dialog, and then accepts whatever it
		/// received. While profiles are being staged, MIL and service-pack inventory are always
		/// turned off, whatever the allow flags say.
		/// </summary>
		public static bool Connect( bool allowMIL, bool allowServicePacks, IWin32Window parent, IDynamicProgress pProg, IXm8State xm8State, XfrDelegates  xfrDelegates )
		{
			try
			{
				//***** Accept any smart objects from prior connections
				SmartObjectManager sm = new SmartObjectManager( xm8State, pProg, parent, xfrDelegates );
				sm.AcceptAllSmartObj( true );
				if(xfrDelegates != null && xfrDelegates.ShuttingDown)
					return false;
				

				bool haveProfilesToUpdate   = ( SmartObjectManagerBusi.ProfilesToProcess != null &&  SmartObjectManagerBusi.ProfilesToProcess.Count > 0 );

				ProtocolParams protocolParms = GetProtocolParams( xm8State);	

                if( ( ! allowMIL ) || haveProfilesToUpdate )
                    protocolParms    = protocolParms.WithInventoryMIL(false); 
                if( ( ! allowServicePacks ) || haveProfilesToUpdate )
                    protocolParms    = protocolParms.WithInventoryAllowServicePacks(false);


				XfrXactNet xactNet = new XfrXactNet( xm8State);
				ConnectionParams connectionParms = new ConnectionParams( protocolParms, OutboxFlagEnum.IncludeSmartObjs, RequestForUsersEnum.All, SmartObjectTypeEnum.Unknown, "" );
				StandardClientPresenter sclPres = xactNet.GetClient( ClientStyleEnum.Normal, connectionParms, xfrDelegates == null ? null :  xfrDelegates.ConnectionResults);
				StandardClientView sclView = new StandardClientView();
				sclView.Initialize( sclPres );
				if( SmartObjectManagerBusi.ForceProfilesToUpdate )
				    sclPres.ProfilesToForceToUpdate = SmartObjectManagerBusi.ProfilesToProcess;


			    if( sclView.ShowDialog( false) != true )
				return false;

				
				// Returns true without accepting, so items written to the inbox are left for the
				// shutdown or restart path.
				if( CheckForShutdown( parent, xfrDelegates ) == true ) // could be written to inbox unexpectedly
					return true;

				sm.AcceptAllSmartObj( false );
				
			    return true;
			}
			catch(Exception exception)
			{
				MessageBoxOld.SeriousError(parent, RS.UNABLE_TO_CONNECT_TO_LORDEVEX + "\n\n" + exception.Message );
				return false;
			}
		}

        /// <summary>
        /// Missing system settings fall back to a default record, so RequestServicePacks takes its
        /// default value.
        /// </summary>
        public static void SetInventoryFlag( ref ProtocolParams protocolParams, IXm8State xm8State )
        {
            SysSettingsRecord r;
            if( ! xm8State.Xm8Tables.SysSettings.Get( out r ) )
                r   = new SysSettingsRecord();

            protocolParams  = protocolParams.WithInventoryUpdates(true); 
            protocolParams  = protocolParams.WithInventoryAllowServicePacks( r.RequestServicePacks );
        }

        public static void SetDownloadFlag( ref ProtocolParams protocolParams, IXm8State xm8State )
        {
            protocolParams    = protocolParams.WithDownload(true);
        }

        public static ProtocolParams GetProtocolParams( IXm8State xm8State )
        {
            ProtocolParams protocolParams = new ProtocolParams( LicenseStyleEnum.Install, 
                                                        RegisterStyleEnum.Skip, 
                                                        InventoryStyleEnum.MIL, 
                                                        UploadDownloadStyleEnum.Upload);

            SetInventoryFlag( ref protocolParams, xm8State );
            SetDownloadFlag( ref protocolParams, xm8State );
            return protocolParams;
        }
        
        /// <summary>
        /// Each overload passes null through as "not shutting down" and ends in the
        /// connection-results check.
        /// </summary>
        public static bool CheckForShutdown( IWin32Window owner, XnetConnectResults xnetConnectResults )
        {
            if( xnetConnectResults == null )
                return false;
            return CheckForShutdown( owner, xnetConnectResults.XfrDelegates );
        }
        public static bool CheckForShutdown( IWin32Window owner, XfrDelegates xfrDelegates )
		{
			if( xfrDelegates == null )
				return false;
			return CheckForShutdown( owner, xfrDelegates.SOResults );
		}
        public static bool CheckForShutdown( IWin32Window owner, SmartObjectResults soResults)
		{
			if( soResults == null )
				return false;
			return BaseClient.CheckForShutdown( owner, soResults.ConnectionResults );
		}
        
        public static bool HasRegistered( IWin32Window owner, ICoreState coreState )
        {
            if( ! XactNetUtils.IsRegistered( coreState ) )
            {
			    MessageBoxOld.Warning( owner, RS.COMPANY_NOT_REGISTERED );
                return false;
            }
            return true;
        }
        
        public static void DoConfiguration(IWin32Window owner, IXm8State xm8State)
        {
            DialupConfigController dconfigController = new DialupConfigController(xm8State, false, false);
            dconfigController.ShowDialog(owner);
            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.XAConfiguration);
        }

        /// <summary>
        /// Saves usage counts and requires registration. It accepts pending smart objects with
        /// progress shown, then hands over to the main window connection unless a shutdown began.
        /// </summary>
        public static bool DoConnect( IWin32Window parent, [NotNull] IXm8State xm8State, ConnectParams connectParams, XnetConnectResults xnetConnectResults)
        {
            try
            {

                if( xm8State == null )
                    return false;

                string usageLog;
                xm8State.SaveUsageCounts(out usageLog);

                if( !HasRegistered( parent, xm8State ) )
                    return false;
            
                IDynamicProgress        dynamicProgress  = (xnetConnectResults == null  ?  null  :  xnetConnectResults.DynamicProgressDelegates.OnOpenDynamicProgress() );
                XfrDelegates            xfrDelegates     = (xnetConnectResults == null  ?  null  :  xnetConnectResults.XfrDelegates);
                             
                SmartObjectManager sm;
                try
                {
                    sm  = new SmartObjectManager( xm8State, dynamicProgress, parent, xfrDelegates );
                    sm.AcceptAllSmartObj( true );
                }
                catch( Exception exception )
                {
                    MessageBoxOld.SeriousError(parent, RS.UNABLE_TO_CONNECT_TO_LORDEVEX + "\n\n" + exception.Message );
                    return false;
                }
                finally
                {
                    // The progress window is closed before the main connection starts, whether or
                    // not the accept step succeeded.
                    if( xnetConnectResults != null )
                        xnetConnectResults.DynamicProgressDelegates.OnCloseDynamicProgress(dynamicProgress);
                }

                if(  xfrDelegates != null )
                {
                    if( xfrDelegates.ShuttingDown )
                        return false;

                    xfrDelegates.SmartObjectDelegates.OnAfterAccept(xfrDelegates.SOResults);

                    // check xudt as it maybe controlling shutting down.
                    if( ! xfrDelegates.ShuttingDown )
                        MainWin.Connect( xm8State, connectParams, xnetConnectResults);
                }

                return true;
            }
            catch(Exception exception)
            {
                MessageBoxOld.SeriousError(parent, RS.UNABLE_TO_CONNECT_TO_LORDEVEX + "\n\n" + exception.Message );
                return false;
            }
        }

        /// <summary>
        /// The result is false whenever a shutdown is pending, even after a successful
        /// registration, so callers stop work.
        /// </summary>
        public static bool DoRegister( IWin32Window parent, IXm8State xm8State, XfrDelegates xfrDelegates)
        {
            try
            {
                //signal shutdown with a return value
                bool    retVal  = Register(xm8State, parent, xfrDelegates);
                if( xfrDelegates != null )
                {
                    // Check for shutting down before and after SmartObjectDelegates
                    if(xfrDelegates.ShuttingDown == true)
                        return false;

                    if( CheckForShutdown( parent, xfrDelegates ) )
                        return false;

                    // check for shutting down as it maybe controlling shutting down.
                    xfrDelegates.SmartObjectDelegates.OnAfterAccept(xfrDelegates.SOResults);
                    if(xfrDelegates.ShuttingDown == true)
                        return false;
                }

                return retVal;
            }
            catch( Exception exception )
            {
                MessageBoxOld.SeriousError(parent, RS.UNABLE_TO_REGISTER_WITH_LORDEVEX + "\n\n" + exception.Message );
                return false;
            }
        }

        internal static SysSortedList<int, InventoryRecord> SortedConsecutiveRecs( InventoryRecord[] recs,  out SysSortedList<int, InventoryRecord> excluded )
        {
            SysSortedList<int, InventoryRecord> consecutives = new SysSortedList<int, InventoryRecord>();
            // Only program-target records count, and a second record with the same version is
            // dropped by AddIfNotExists, so each version is tested once.
            foreach (InventoryRecord r in recs)
            {
                if (r.Target == InventoryTargetEnum.Program)
                    consecutives.AddIfNotExists(r.Version, r);
            }

            int version;
            // If the minor version string does not parse, version stays 0 and the expected
            // sequence starts at 1.
            int.TryParse( BuildNo.MINOR_VERSION, out version );
            version++;

            excluded             = new SysSortedList<int, InventoryRecord>();
            SysSortedList<int, InventoryRecord>  newConsecutives = new SysSortedList<int, InventoryRecord>();
            // Keeps only program updates whose versions run on without a gap from one past the
            // current minor version. Example: minor 12 with versions 13, 14, 16 keeps 13 and 14,
            // and 16 goes to excluded. Every key after the first gap is also excluded, because
            // version still advances on each step.
            foreach( var ij in consecutives)
                if( ij.Key == version++ )
                    newConsecutives.Add( ij.Key, ij.Value );
                else
                    excluded.Add( ij.Key, ij.Value );

            return newConsecutives;
        }

        public static void DoUpdates( IWin32Window owner, IXm8State xm8State, bool asynchronous, bool forceUI , XnetConnectResults xnetConnectResults)
        {
            // When only a small update is pending, that path handles it and no wizard or
            // connection runs here.
            if( XfrXactNet.HasSmallUpdate( xnetConnectResults == null ? null : xnetConnectResults.SOResults,  forceUI , xm8State) )	
	            return; // only small updates


            ISmartObject table= xm8State.CoreTables.SmartObject;
			string[] statuses= new string[]{ "O" };
			SmartObjectRecord[] recs;
			// A failed lookup is treated as no open special documents, so recs is never null
			// below.
			if( ! table.GetRecs((string) null, statuses, new SmartObjectTypeEnum[] { SmartObjectTypeEnum.SpecialDocument }, out recs) )
				recs= new SmartObjectRecord[0];

            bool xfrCanceled= false;
            if( recs.Length == 0 )
            {
                SysSortedList<int, InventoryRecord> programUpdateVersions = new SysSortedList<int,InventoryRecord>();
                if( xm8State.CoreTables.Inventory.GetPendingUpdates( out InventoryRecord[] pendingUpgradeRecs ) )
                {
                    SysSortedList<int, InventoryRecord> excluded;
			        programUpdateVersions      = SortedConsecutiveRecs( pendingUpgradeRecs, out excluded );
                }

                if( programUpdateVersions.Count > 0 )
                {
                    // A forced UI resets the memory of what was asked, so the prompt is not
                    // suppressed.
                    if( forceUI )
                        _alreadyAsked   = -1;

                    if( forceUI || NeedToLaunchSPWizard( programUpdateVersions, xm8State, out xfrCanceled ) )
                        LaunchSPWizard( owner, xm8State, out xfrCanceled );
                }
                else
                {
                    XNetUpdateSLView    updateWiz  = new XNetUpdateSLView();
                        
                    updateWiz.Initialize( new Ixrerio.MP.Proj.Presenter.DataTransfer.XNetUpdateSLPresenter( new Ixrerio.MP.DataTransfer.Model.XNetUpdateSLModel( xm8State ) ) );
                    bool?   retVal  = updateWiz.ShowDialog();
                    xfrCanceled     = retVal.GetValueOrDefault();
                }
            }

            // xfrCanceled actually carries "needs to connect" from the helpers, or the dialog
            // result. When it is true, the next version is recorded as the service-packing version
            // before connecting.
            if( xfrCanceled )
                ApplicationData.ServicePackingVersion = VersionData.NextVersionActualValue;

            // A connection runs only when there is an open special-document smart object or a
            // helper asked for one.
            if( xfrCanceled || ( recs.Length > 0) )
		        DoConnect( owner, xm8State, ConnectParams.GetDefaults( xm8State, asynchronous), xnetConnectResults );
        }

        private static bool NeedToLaunchSPWizard( SysSortedList<int, InventoryRecord> programUpdateVersions, IXm8State xm8State, out bool needToConnect )
        {
            needToConnect = false;
            bool retVal   = true;
            string targetSPVersion = ServicePackData.GetTargetVersion();

            if (!string.IsNullOrEmpty(targetSPVersion))
            {
                string head;
                string minor;
                bool pre;
                VersionData.SplitVersionStoredValue(targetSPVersion, out head, out minor, out pre);
                int targetMinor;
                if (int.TryParse(minor, out targetMinor))
                {
                    // When any pending version is at or below the target service pack minor, the
                    // wizard is skipped and the service packs for that target are requested
                    // instead. needToConnect tells the caller whether a download is waiting.
                    if (programUpdateVersions.Keys.Any(programUpdateVersion => programUpdateVersion <= targetMinor))
                    {
                        retVal   = false;

                        int     numDocs;
                        string  reason;
                        if( ! VelmeRoUtils.RequestServicePacks(xm8State, targetSPVersion, out numDocs, out reason ) )
                        {
                            MessageBoxOld.InfoNoParent( reason );
                            return false;
                        }
                        needToConnect = numDocs > 0;
                    }
                }
                
            }

            if (retVal)
            {
                // user asks every time unless they have asked since the last app or patcher update
                int currentMaximumVersion = Enumerable.Max(programUpdateVersions.Keys.Concat(new[] { -1 }));
                // _alreadyAsked starts at -1, so the first call with any version of 0 or more
                // always asks.
                if (_alreadyAsked >= currentMaximumVersion)
                    return false;
                
                _alreadyAsked = currentMaximumVersion;
            }

            return retVal;
        }

        private static void LaunchSPWizard( IWin32Window owner, [NotNull] IXm8State xm8State, out bool needToConnect )
        {
            needToConnect            = false;
            Ixrerio.MP.DataTransfer.Model.SPWizardModel wizm      = new Ixrerio.MP.DataTransfer.Model.SPWizardModel( xm8State );
			Ixrerio.MP.Proj.Presenter.DataTransfer.SPWizardPresenter wizp = new Ixrerio.MP.Proj.Presenter.DataTransfer.SPWizardPresenter( wizm );
			SPWizardView wizv = new SPWizardView();
            wizv.Closing     += wizardv_Closing;

			wizv.Initialize( wizp );
			wizv.SetOwner( owner );

			// A true dialog result ends the method with needToConnect false and requests no
			// service packs. Only a false or null result goes on to request the target version.
			if( wizv.ShowDialog().GetValueOrDefault() )
				return;
	
#if false // XactNetUtils.RequestServicePacks and ISharedInstanceData.GetVersionDataDoc are in no version: no service pack is requested.
            int     numDocs;
            string  reason;
            if( ! XactNetUtils.RequestServicePacks(xm8State, wizm.TargetVersion, out numDocs, out reason ) )
            {
                MessageBoxOld.InfoNoParent( reason );
                return;
            }
            
			if(numDocs > 0)
			{
                VersionDataDoc currentVersionData = xm8State.CoreTables.Shared.SharedInstanceData.GetVersionDataDoc();
				needToConnect = true;
                PatcherUIData patcherUIData       = new PatcherUIData();
                patcherUIData.Initialize( wizm.TargetVersion,  currentVersionData );

			    // _size is filled in by the Closing handler, so the patcher window reuses the
			    // wizard's last position and size.
			    if( _size != null )
				    patcherUIData.SetSizeAndPosition( _size.Left, _size.Top, _size.Width, _size.Height );
			}
#endif
        }

		private static void	wizardv_Closing( object sender, CancelEventArgs e )
		{
			SPWizardView  wv  = sender as SPWizardView;
			// The handler unsubscribes itself so the static event hook does not keep the view
			// alive or fire twice.
			wv.Closing       -= wizardv_Closing;
			// A NaN Left means the window never got a position, so the previous _size is kept.
			if( wv != null  &&  ( ! double.IsNaN(wv.Left) ) )
				_size  = wv.GetWindowInfo().Rectangle;
		}
		/// <summary>
		/// Static, so the size is shared by every wizard opened in this process.
		/// </summary>
		private static Core.Sys.WindowInfo.WindowInfoRectangle _size;
 
	}
}
