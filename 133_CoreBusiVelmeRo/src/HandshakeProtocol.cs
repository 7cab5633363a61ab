namespace Core.Busi.VelmeRo
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;

	using Core.Data;
	using Core.Data.Res;
	using Core.Data.VelmeRo;
	using Core.Interface.ITables;
	using Core.Sys;

	/// <summary> Manages the VelmeRo protocol </summary>
	internal class HandshakeProtocol : Protocol
	{
		#region Constants

		private const int StepBegin   =  0;

		private const int StepGeneralInfo      =  7;
		private const int StepGeneralInfoResult=  8;

		private const int StepTempRegister  =  9;

		internal
		const int StepAddress       = 10;
		private const int StepAddressResult = 11;

		internal
		const int StepLicense       = 12;

		private const int StepRegister      = 13;
        private const int StepConfiguration = 14;
		private const int StepInventory     = 15;
		internal
		const int StepUpload        = 16;
		internal
		const int StepDownload      = 17;

		internal 
		const int StepGoodBye       = 18;

		private const int StepDisconnect    = 19;

		#endregion

		// -----------------------------------------------------------------------------------------

		#region Fields

		private readonly bool _registerBeforeLicense;
		private bool _sendConfiguration;
		private bool _profileNamesNotImplemented;

		/// <summary>
		/// The server error numbers that trigger a forced registration instead of an exception.
		/// </summary>
		private readonly List<int> AddressErrorsThatTriggerRegistration = new List<int> { 9, 11 };

		[NotNull]
		private readonly List<string> _profileNames = new List<string>();

		#endregion Fields

		// -----------------------------------------------------------------------------------------

		#region Construction and Destruction

		/// <summary>
		/// Initializes a new instance of the <see cref="HandshakeProtocol"/> class.
		/// </summary>
		/// <param name="manager">The manager.</param>
		internal HandshakeProtocol(ProtocolManager manager) : base(manager)
		{
			// The flag is read once and then cleared on the manager, so a forced registration
			// applies to this handshake only.
			_registerBeforeLicense = manager.ForceRegistration || manager.IsNewRegistration;
			manager.ForceRegistration = false;
		}

		#endregion // Construction and Destruction

		// -----------------------------------------------------------------------------------------

		#region Impl. of abstract members: Protocol

		/// <summary> Step through the task of doing the VelmeRo protocol </summary>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Core.Data.ApplicationData.GetMachineID(System.String@,System.String@)")]
		internal override void DoStep()
		{
			var step = _step++;
			switch (step)
			{
				case 0: // Start Protocol
					_mgr.OnConnectionStatus(ConnectionStatus.Connecting);

					// (Docks might be different for each license type...)
					string ipAddr, port;
					ReadIPAddressAndPort(out ipAddr, out port);

					// Start connection to velmero server
					CtrlConn.Connect(ipAddr, port);
					break;

				case 1: // Receive handshake request
					_mgr.OnConnectionStatus(ConnectionStatus.Connected);

					// No log entries created for status indicators
					_mgr.HideLogInfo = true;
					// Status strings are not logged while the stamp exchange runs; logging is
					// turned back on in step 3.
					CtrlConn.ReceiveString();
					break;

				case 2: // Send back the corrected number
					_mgr.OnConnectionStatus(ConnectionStatus.Handshaking);

					_mgr.CallSendReceive(VelmeRoUtils.ConvertStamp(CtrlConn.String, _mgr.GetSerialNumber()), Opcode.ReceiveTransmissionComplete, ExceptionType.Handshake);
					break;

				case 3: // Tell them where to go...

					// No log entries created for status indicators
					_mgr.HideLogInfo = false;
					_mgr.CallSendReceive(_mgr.GetSerialNumber(), Opcode.FileTransferGoodbye, ExceptionType.Handshake);
					break;

				case 4: // Handle Profile names
					// Profile names are requested only for installs, and not again once the server
					// has replied ERR9.
					if (_mgr.ProtocolParams.LicenseStyle == LicenseStyleEnum.Install && !_profileNamesNotImplemented)
					{
						_profileNames.Clear();
						CtrlConn.SendOp(Opcode.FileTransferSendNext, _mgr.GetCDKey());
					}
					else
					{
						_step = StepGeneralInfo;
						_mgr.Ready();
					}

					break;

				case 5: // Accumulate profile names until the end...
					CtrlConn.ReceiveString();
					break;

				case 6: // Is this the end?
					// ERR9 means the server does not support profile names. The connection is
					// closed and the handshake restarts from step 0 with the request disabled.
					if (CtrlConn.String == "ERR9")
					{
						_profileNamesNotImplemented = true;
						CtrlConn.Disconnect();

						_step = 0;
						_mgr.Ready();
					}
					else if (Connection.IsOpcode(CtrlConn.String, Opcode.FileTransferGoodbye))
					{
						// If the profile names cannot be stored, the session skips the remaining
						// steps and says goodbye.
						if (!ProcessProfileNames(_profileNames, _mgr.CoreState.CoreTables.Profile))
						{
							_step = StepGoodBye;
						}

						_mgr.Ready();
					}
					else
					{
						_profileNames.Add(CtrlConn.String);
						// Going back one step means the next string received is handled again by
						// step 6, until a goodbye or ERR9 arrives.
						_step -= 1;	// loop around and receive another string
						CtrlConn.ReceiveString();
					}

					break;

				case 7: // Permanent General Information
					_mgr.CallSendReceive(Opcode.PermGeneralInfo, string.Format("{0}|{1}", _mgr.GetCDKey(), Cultures.Current.ToUpper()), Opcode.ReceiveTransmissionComplete, ExceptionType.Handshake);
					break;

				case 8: // General Information REsult
					// Every field is optional, and the fields are positional: interval, company
					// type, server time, environment.
					string[] parms = CtrlConn.Parameters;
					if (parms != null)
					{
						int connectionInterval;
						if (parms.Length > 0 && int.TryParse(parms[0], out connectionInterval))
						{
							UpdateConnectionInterval(connectionInterval);
						}

						if (parms.Length > 1)
						{
							UpdateCompanyType(parms[1], _mgr.CoreState);
						}

						// Date time to the second...
						if (parms.Length > 2)
						{
							CheckDateTime(parms[2]);
						}

                        if (parms.Length > 3)
                        {
                            // Store VelmeRoEnvironment
                            var coreTables = _mgr.CoreState.CoreTables;
                            if (coreTables != null)
                                IniFileRecord.SetXactNetEnvironment(coreTables, parms[3] ?? string.Empty);
                        }
                    }

					_mgr.Ready();
					break;
				case 9:
					{
						_mgr.OnConnectionStatus(ConnectionStatus.VerifyingLicenses);

						// When registration must come first the order is Register, then Address,
						// then Configuration, and the license step is reached after the address
						// step.
						if (_registerBeforeLicense)
						{
							_step = StepRegister;
							_mgr.Ready();
							break;
						}

						var isInstall = false;
						switch (_mgr.ProtocolParams.LicenseStyle)
						{
							case LicenseStyleEnum.Install:
							case LicenseStyleEnum.Latch:
								isInstall = true;
								break;
						}

						// only if install or Latch is to be done do additional checking
						if (isInstall && string.IsNullOrEmpty(_mgr.GetVelmeRoAddress()))
						{
							// force a new temporary registration
							_mgr.CallRegistration(RegisterStyleEnum.Temporary);
						}
						else
						{
							// proceed with address step
							_mgr.Ready();
						}

						break;
					}

				case StepAddress:
					string myAddress = _mgr.GetVelmeRoAddress();
					string sendStr;
					// Only a non-workstation build with this online type sends the computer,
					// machine and user identity along with the address.
					if (!ApplicationData.IsWorkStation && BuildType.Online == BuildOnlineEnum.ApInternet)
					{
						// On startup we need to authenticate the current user.
						string userCode = _mgr.CoreState.UserCode ?? string.Empty;

						string fullName = string.Empty;

						UserSelectionItem userSelectionItem;
						if (_mgr.Users.TryGetValue(userCode, out userSelectionItem))
							fullName = userSelectionItem.Name;

						string machineId;
						string detailMessage;
						// The address test is not sent without a machine ID; the detail message
						// becomes the exception text.
						if (!ApplicationData.GetMachineID(out machineId, out detailMessage))
							throw new VelmeRoException(detailMessage);
						// Send the 'address' we have in memory... system data might be different
						sendStr = _mgr.SendFormat(Opcode.TestAddress,
							new[] { myAddress, ApplicationData.ComputerName, machineId, userCode, fullName });

					}
					else
					{
						sendStr = _mgr.SendFormat(Opcode.TestAddress, new[] { myAddress });
					}

					// The listed error numbers do not throw here. They are handled in the next
					// step, which checks CtrlConn.VelmeRoError.
					_mgr.CallSendReceive(sendStr, Opcode.FileTransferGoodbye, ExceptionType.Handshake, AddressErrorsThatTriggerRegistration);

					break;

				case StepAddressResult:
					if (CtrlConn.Opcode == Opcode.Error && AddressErrorsThatTriggerRegistration.Contains(CtrlConn.VelmeRoError))
					{
						// An uninstall does not re-register; it still ends the session through
						// goodbye.
						if (_mgr.ProtocolParams.LicenseStyle != LicenseStyleEnum.Uninstall)
						{
							_mgr.ProtocolParams = _mgr.ProtocolParams.WithRegisterStyle(RegisterStyleEnum.Manual);
							_mgr.PersistentRegistrationInfo.ManualRegistrationType = ManualRegistrationTypeEnum.Unknown;
							_mgr.ForceRegistration = true;
						}
						_step = StepGoodBye;
					}
					_mgr.Ready();
					break;
				case StepLicense:
					if (_registerBeforeLicense)
					{
						// On the register-first path the license step continues to Configuration,
						// because registration has already run.
						_step = StepConfiguration;
					}

					// Determine this here, because we may have changed it with the address error check
					switch (_mgr.ProtocolParams.LicenseStyle)
					{
						case LicenseStyleEnum.Skip:
							_mgr.Ready();
							break;

						case LicenseStyleEnum.Install:
							_mgr.CallInstall();
							break;

						case LicenseStyleEnum.Latch:
							_mgr.CallLatch();

							// We need to do this to force a config between the install and register steps to
							// make sure that their current license key is included in EmployeeData.
							_sendConfiguration	= true;
							break;

						case LicenseStyleEnum.Uninstall:
							// After an uninstall the session goes straight to goodbye.
							_step = StepGoodBye;
							_mgr.CallUninstall();
							break;
					}

					break;

				case StepRegister:
					_mgr.OnConnectionStatus(ConnectionStatus.VerifyingRegistration);

					if (_registerBeforeLicense)
					{
						// The jump to StepAddress only changes _step; the registration call below
						// still runs first.
						_step = StepAddress;
					}

					if (_mgr.DoRegister)
					{
						_sendConfiguration = true;
						_mgr.CallRegistration(_mgr.ProtocolParams.RegisterStyle);
					}
					else
					{
						// Without an address there is nothing to verify, so say goodbye.
						string address = _mgr.GetVelmeRoAddress();
						if (string.IsNullOrEmpty(address))
						{
							_step = StepGoodBye;
							_mgr.Ready();
							break;
						}

						// Nothing special happened since he had a registration already.
						_mgr.Ready();
					}

					break;

				case StepConfiguration:
					// The flag is reset before the call so configuration is sent only once per
					// session.
					if (_sendConfiguration || _mgr.DoInventory)
					{
						_sendConfiguration = false;
						_mgr.CallConfiguration();
						break;
					}

					_mgr.Ready();
					break;
				case StepInventory:
					_mgr.OnConnectionStatus(ConnectionStatus.CheckingInventory);

					if (_mgr.DoInventory)
					{
						_mgr.CallInventory();
						// After an inventory the download is forced to happen.
						_mgr.SetDownloadOverride(true);
						break;
					} // if (m_nInventory)

					_mgr.Ready();
					break;
				case StepUpload:
					_mgr.OnConnectionStatus(ConnectionStatus.Connected);

					bool hasLicenseUpdate = _mgr.HasLicenseUpdate() || _mgr.HasUnsentBillingData();

					if (_mgr.DoUpload || hasLicenseUpdate)
					{
						_mgr.GetSendObjects();
						_mgr.CallUpload();
						break;
					}

					_mgr.Ready();
					break;
				case StepDownload:
					if (_mgr.DoDownload)
					{
						// The download is the last step, so the session goes straight to
						// disconnect and skips the goodbye.
						_step = StepDisconnect;
						_mgr.CallDownload();
						break;
					}

					_mgr.Ready();
					break;
				case StepGoodBye:
					CtrlConn.SendOp(Opcode.Bye);
					break;

				case StepDisconnect:
					CtrlConn.Disconnect();
					_mgr.OnConnectionStatus(ConnectionStatus.NotConnected);
					_mgr.Return();
					break;
			}
		}

		#endregion // Impl. of abstract members: Protocol

		// -----------------------------------------------------------------------------------------

		#region Private methods

		static void CheckDateTime(string datetime)
		{
			XWDateTime updateDateTime = XWDateTime.FromDb(datetime);
			XWDateTime localDateTime = new XWDateTime(true, SaveFormat.DateTime);

			// Compare only the hours due to bug 86429; local pc clock is off by 1 hour.
			if (Math.Abs(localDateTime.Subtract(updateDateTime).TotalHours) >= 1.5)
			{
				throw new VelmeRoException(RS.LOCAL_VS_VELMERO_TIME_MISMATCH);
			}
		}

		// .NET Conversion
		internal static bool UpdateCompanyType(string companyType, ICoreState coreState)
		{
			IIniFile iniFileTbl = coreState.CoreTables.IniFile;
			string oldCompanyType;
			bool exists = iniFileTbl.Get("xcentral.ini", "VelmeRo", "Company Type", out oldCompanyType);
			// An unchanged value is not written again, so a tag already stored in the entry is not
			// lost.
			if (oldCompanyType == companyType)	// This is the correct data, butdoon't update, else we might lose the 'ERR' tag
				return true;
			return iniFileTbl.AddOrUpdate(exists, "xcentral.ini", "VelmeRo", "Company Type", companyType);
		} // UpdateCompanyType()

		private bool UpdateConnectionInterval(int interval)
		{
			IConfig configTbl = _mgr.CoreState.CoreTables.Config;

			ConfigDoc configDoc;

			bool exists = configTbl.Get(out configDoc);

			if (!exists)
				configDoc = new ConfigDoc();
			
			// An equal value needs no write. A new ConfigDoc is only written when the interval
			// differs from the default.
			if (configDoc.ConnectInterval == interval)	// If the values are already equal, forget about it.
				return true;

			configDoc.ConnectInterval = interval;

			if (!exists)
				return configTbl.Add(configDoc);

			return configTbl.Update(configDoc);
		}

		/// <summary> Process profile names. </summary>
		/// <param name="profileNames">    The profile names. </param>
		/// <param name="tbl">             The table. </param>
		/// <returns>   true if it succeeds, false if it fails. </returns>
		internal static bool ProcessProfileNames([NotNull] IEnumerable<string> profileNames, [NotNull]IProfile tbl)
		{
			List<ProfileRecord> recs;
			if (!tbl.GetRecs(ApplicationEnum.AllSource, false, out recs))
				return false;

			var profileDictionary = new Dictionary<int, ProfileRecord>();
			foreach (var rec in recs)
				profileDictionary.Add(rec.ID, rec);

			int errors = 0;
			foreach (var sRec in profileNames)
			{
				// Each entry is "id:name". An entry without a colon or with a non-numeric id
				// counts as an error; an empty name and an unknown id are skipped silently.
				var nameParts = sRec.Split(Common.Colon);
				if (nameParts.Length < 2)
				{
					++errors;
					continue;
				}

				int id;
				if (!int.TryParse(nameParts[0], out id))
				{
					++errors;
					continue;
				}

				var newName = nameParts[1];
				if (!string.IsNullOrEmpty(newName))
				{
					newName = newName.Trim();
					ProfileRecord profileRec;
					if (profileDictionary.TryGetValue(id, out profileRec))
					{
						if (profileRec.Name != newName)
						{
							profileRec.Name = newName;
							if (!tbl.Update(id, profileRec))
								++errors;
						}
					}
				}
			}
			return errors == 0;
		}

		/// <summary>
		/// Reads the IP address and port.
		/// </summary>
		/// <param name="ipAddr">The ip addr.</param>
		/// <param name="port">The port.</param>
		private void ReadIPAddressAndPort(out string ipAddr, out string port)
		{
			if (_mgr.ConnectionParams.SendDataCol)
			{
				string filePath = Path.Combine(Paths.DataCorePath, "xcentral.ini");
				GetIpAndPortFromFile(filePath, out ipAddr, out port);
			}
			else
			{
				bool isInstall = _mgr.ProtocolParams.LicenseStyle == LicenseStyleEnum.Install;
				GetIpAndPortFromTable(_mgr.CoreState.CoreTables.IniFile, isInstall, out ipAddr, out port);
			}
		}

		// Exposed for testing
		/// <summary>
		/// Gets the ip and port from file.
		/// </summary>
		/// <param name="filename">The filename.</param>
		/// <param name="ipAddr">The ip addr.</param>
		/// <param name="port">The port.</param>
		internal static void GetIpAndPortFromFile(string filename, out string ipAddr, out string port)
		{
			ipAddr = String.Empty;
			port = String.Empty;

			// Open file
			var ini = new IniFile(filename);

			string sPassword = default(string);
			string address = "";
			ini.GetValue("VelmeRo", "IP Address", ref address, out sPassword);

			// Data Collector no longer uses files for VelmeRo communication, so 
			// xcentral.ini will not have proper settings.  There is no other opportunity
			// to test for the Data Collector, so we check blank ini values and return.
			if (address.Length == 0) return;

			string xnPort = "";
			ini.GetValue("VelmeRo", "Port", ref xnPort, out sPassword);
			if (xnPort.Length == 0) return;

			string modified;
			// Each call uses the first entry in the list and writes the rotated list back, so
			// successive connections cycle through the servers. For example, "a,b,c" returns "a"
			// and stores "b,c,a".
			ipAddr = Rotate(address, out modified);
			ini.SetValue("VelmeRo", "IP Address", modified, false, out sPassword);

			port = Rotate(xnPort, out modified);
			ini.SetValue("VelmeRo", "Port", modified, false, out sPassword);

			ini.Save(out sPassword);
		}

		// Exposed for testing
		/// <summary>
		/// Gets the ip and port from table.
		/// </summary>
		/// <param name="iniFileTbl">The ini file TBL.</param>
		/// <param name="isInstall">if set to <c>true</c> [is install].</param>
		/// <param name="ipAddr">The ip addr.</param>
		/// <param name="port">The port.</param>
		internal static void GetIpAndPortFromTable(IIniFile iniFileTbl, bool isInstall, out string ipAddr, out string port)
		{
			string install, installPort, velmeRo, velmeRoPorts;
			ProtocolManager.GetIpsAndPortsFromTable(iniFileTbl, out install, out installPort, out velmeRo, out velmeRoPorts);

			// The install server is used only for installs that have one configured; otherwise the
			// normal server list is used.
			if (isInstall && !string.IsNullOrEmpty(install))
				RotateAndUpdateBoth("Install", install, installPort, iniFileTbl, out ipAddr, out port);
			else
				RotateAndUpdateBoth("VelmeRo", velmeRo, velmeRoPorts, iniFileTbl, out ipAddr, out port);
		}

		/// <summary> Rotate and update both </summary>
		/// <param name="section">    The section. </param>
		/// <param name="addresses">  The addresses. </param>
		/// <param name="ports">      The ports. </param>
		/// <param name="iniFileTbl"> The ini file tbl. </param>
		/// <param name="address">    The address. </param>
		/// <param name="port">       The port. </param>
		private static void RotateAndUpdateBoth(string section, string addresses, string ports, IIniFile iniFileTbl, out string address, out string port)
		{
			address = string.IsNullOrEmpty(addresses) ? string.Empty : RotateAndUpdate(section, "IP Address", addresses, iniFileTbl);
			port = string.IsNullOrEmpty(ports) ? string.Empty : RotateAndUpdate(section, "Port", ports, iniFileTbl);
		}

		/// <summary> Rotate a simple list and update the ini file </summary>
		/// <param name="section">    The section. </param>
		/// <param name="key">        The key. </param>
		/// <param name="list">       The list. </param>
		/// <param name="iniFileTbl"> The ini file tbl. </param>
		/// <returns> The new string </returns>
		private static string RotateAndUpdate(string section, string key, string list, IIniFile iniFileTbl)
		{
			string modified;
			string result = Rotate(list, out modified);
			// The table is written only when the rotation changed the list; a single-entry list
			// stays the same.
			if (modified != list)
				iniFileTbl.AddOrUpdate(exists: true, file: "xcentral.ini", section: section, key: key, value: modified);
			return result;
		}

		/// <summary> Rotate the Simple list </summary>
		/// <param name="listIn">   The list in. </param>
		/// <param name="listOut">  The list out. </param>
		/// <returns> The new string </returns>
		private static string Rotate(string listIn, out string listOut)
		{
			if (listIn.Length == 0)
			{
				listOut = string.Empty;
				return string.Empty;
			}
			List<string> list = new List<string>(listIn.Split(Common.Comma));
			string firstEntry = list[0];
			list.RemoveAt(0);
			list.Add(firstEntry);
			listOut = string.Join(Common.CommaS, list.ToArray());
			return firstEntry;
		}

		#endregion
	}
}
