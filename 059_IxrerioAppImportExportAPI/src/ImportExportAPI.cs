namespace Ixrerio.App.ImportExportAPI
{
	using Core.Data;
	using static Core.Data.UsageCounts;
	using Core.Interface.ITables;
	using Core.Sys;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;
	using System.Text.RegularExpressions;
	using Ixrerio.Busi;
	using Ixrerio.Busi.EDPL;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Data;
	using Ixrerio.Data.Contact;
	using Ixrerio.Data.ProjDoc;
	using Ixrerio.Interface.ITables;
	using Ixrerio.Rpt.DataReports;

	/// <summary>
	/// Import/export API
	/// </summary>
	public class ImportExportAPI : IImportExportAPI
	{
		/// <summary>
		/// Maximum length of insured name
		/// </summary>
		public const int MaxLengthInsuredName = 160;

		/// <summary>
		/// Maximum length of address street
		/// </summary>
		public static readonly int MaxLengthAddressStreet = Core.Data.Limits.MaxLenContactAddressStreet;

		/// <summary>
		/// Maximum length of address city
		/// </summary>
		public const int MaxLengthAddressCity = 30;

		/// <summary>
		/// Maximum length of phone extension
		/// </summary>
		public const int MaxPhoneExtension = 20;

		/// <summary>
		/// Import/export API arguments
		/// </summary>
		private class ImportExportAPIArgs
		{
			/// <summary>
			/// Xm8State
			/// </summary>
			[NotNull]
			internal readonly IXm8State Xm8State;

			/// <summary>
			/// Estimate data
			/// </summary>
			[CanBeNull]
			internal EstData EstData;

			/// <summary>
			/// API ID
			/// </summary>
			[NotNull]
			internal readonly string ApiID;

			/// <summary>
			/// Test
			/// </summary>
			internal readonly bool IsTest;

			/// <summary>
			/// Construct an argument instance
			/// </summary>
			/// <param name="apiID">API ID</param>
			/// <param name="isTest">Test</param>
			/// <param name="xm8State">Xm8State</param>
			internal ImportExportAPIArgs([NotNull] string apiID, bool isTest, [NotNull] IXm8State xm8State)
			{
				ApiID = apiID;
				Xm8State = xm8State;
				IsTest = isTest;
			}
		}

		/// <summary>
		/// Random number generator
		/// </summary>
		private readonly RandomNumberGenerator _random = RandomNumberGenerator.Create();

		/// <summary>
		/// Sessions
		/// </summary>
		private readonly Dictionary<int, ImportExportAPIArgs> _sessions = new Dictionary<int, ImportExportAPIArgs>();

		/// <summary>
		/// Check if the specified profile code is valid
		/// </summary>
		/// <param name="profile">Profile code</param>
		/// <param name="xm8State">Xm8State</param>
		/// <param name="reason">Failure reason if false returned</param>
		/// <returns>True if the profile is valid, otherwise false</returns>
		private static bool CheckProfile([NotNull] string profile, [NotNull] IXm8State xm8State, [CanBeNull] out string reason)
		{
			var validProfiles = new List<string>(xm8State.CoreTables.GetValidProfiles());
			// Profile codes are matched exactly, with case-sensitive string equality.
			if (!validProfiles.Contains(profile))
			{
				reason = string.Format("Profile '{0}' is not valid", profile);
				return false;
			}
			reason = null;
			return true;
		}

		/// <summary>
		/// Retrieve rough draft bytes
		/// </summary>
		/// <param name="estData">Estimate data</param>
		/// <param name="filename">Filename</param>
		/// <param name="bytes">Bytes</param>
		/// <param name="reason">Failure reason if false returned</param>
		/// <returns>True if the bytes were successfully retrieved, otherwise false</returns>
		private static bool GetRoughDraftBytes([NotNull] EstData estData, [NotNull] string filename, [CanBeNull] out byte[] bytes, [CanBeNull] out string reason)
		{
			var pathname = string.Format("{0}.xml", filename);
			try
			{
				bool result;
				// Profile "2T" uses its own report generator; every other profile uses the general
				// one.
				if (estData.Info.ProfileCode == "2T")
				{
					var rpt = new SFRoughDraftXml(estData);
					result = rpt.Run(pathname);
				}
				else
				{
					var rpt = new GenRoughDraftXml(estData, false, false, null);
					result = rpt.Run(pathname, false);
				}

				// Run can return false without throwing, so a false result is turned into a reason
				// here; exceptions are caught below.
				if (result == true)
				{
					bytes = File.ReadAllBytes(pathname);
					reason = null;
					return true;
				}

				reason = "Error generating rough draft report";
			}
			catch (Exception err)
			{
				reason = err.Message;
			}
			finally
			{
				// This runs on success, failure and exception alike, so the plain XML never stays
				// on disk, even after File.ReadAllBytes has already taken its contents.
				SysFile.SafeDeleteFile(pathname);
			}
			bytes = null;
			return false;
		}

		/// <summary>
		/// Retrieve the encryptor to use
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="iv">IV</param>
		/// <param name="reason">Failure reason if null returned</param>
		/// <returns>Encryptor, or null if it could not be created</returns>
		[CanBeNull]
		private static ICryptoTransform GetEncryptor([NotNull] string key, [NotNull] string iv, [CanBeNull] out string reason)
		{
			var cipher = new AesCryptoServiceProvider();
			// KeySize is set before Key; assigning Key afterwards resizes the cipher to the
			// decoded length, so AES will accept a 16, 24 or 32 byte key. Any other length, an IV
			// that is not 16 bytes, or bad Base64 throws, and the message is returned as the
			// reason.
			cipher.KeySize = 128;
			try
			{
				cipher.Key = Convert.FromBase64String(key);
				cipher.IV = Convert.FromBase64String(iv);
				reason = null;
				return cipher.CreateEncryptor();
			}
			catch (Exception err)
			{
				reason = err.Message;
				return null;
			}
		}

		/// <summary>
		/// Encrypt bytes
		/// </summary>
		/// <param name="encryptor">Encryptor</param>
		/// <param name="bytes">Bytes</param>
		/// <param name="reason">Failure reason if false returned</param>
		/// <returns>True if the bytes were successfully encrypted, otherwise false</returns>
		private static bool EncryptBytes([NotNull] ICryptoTransform encryptor, [NotNull] ref byte[] bytes, [CanBeNull] out string reason)
		{
			try
			{
				using (var ms = new MemoryStream())
				using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
				{
					using (var sw = new StreamWriter(cs))
					{
						// The report bytes are decoded as UTF-8 and written back through a
						// StreamWriter, which also encodes as UTF-8 with no byte order mark. The
						// ciphertext therefore covers the text again rather than the exact input
						// bytes.
						sw.Write(Encoding.UTF8.GetString(bytes));
					}
					// ms.ToArray is read only after the writer is disposed. Disposing the writer
					// flushes it and closes the CryptoStream, which writes the final padded block;
					// reading earlier would lose the last block. ToArray still works on a closed
					// MemoryStream.
					bytes = ms.ToArray();
					reason = null;
					return true;
				}
			}
			catch (Exception err)
			{
				reason = err.Message;
				return false;
			}
		}

		/// <summary>
		/// Validate the specified zip/postal code
		/// </summary>
		/// <param name="zip">Zip</param>
		/// <param name="country">Country</param>
		/// <param name="reason">Failure reason if false returned</param>
		/// <returns>True if the zip is valid, otherwise false</returns>
		private static bool ValidateZip([NotNull] string zip, CountryType country, [CanBeNull] out string reason)
		{
			switch (country)
			{
				case CountryType.USA:
					// US zips must be five digits, with an optional dash and four more digits;
					// "12345-678" fails.
					if (!Regex.IsMatch(zip, @"^\d{5}(-\d{4})?$"))
					{
						reason = "Zip must be in the format of 99999 or 99999-9999";
						return false;
					}
					break;
				case CountryType.CANADA:
					// This pattern is case-sensitive; SetAddress upper-cases the zip before
					// calling here, so "k1a 0b1" passes. Any number of spaces, including none, may
					// sit between the two halves.
					if (!Regex.IsMatch(zip, @"^[A-Z][0-9][A-Z] *[0-9][A-Z][0-9]$"))
					{
						reason = "Postal Code must be in format A9A 9A9";
						return false;
					}
					break;
				// Any country other than US or Canada fails, so SetAddress only accepts states
				// that map to one of these two.
				default:
					reason = string.Format("Unsupported country '{0}'", country);
					return false;
			}
			reason = null;
			return true;
		}

		#region COM API

		/// <summary>
		/// Open a session
		/// </summary>
		/// <param name="key">API key</param>
		/// <param name="id">API user ID</param>
		/// <param name="idPassword">API user ID password</param>
		/// <param name="user">User</param>
		/// <param name="userPassword">User password</param>
		/// <param name="session">Session</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult OpenSession([CanBeNull] string key, [CanBeNull] string id, [CanBeNull] string idPassword, [CanBeNull] string user, [CanBeNull] string userPassword, out int session, [CanBeNull] out string reason)
		{
			// initialize
			session = 0;
			reason = null;

			// null checks
			if (key == null)
			{
				reason = "Agrument 'key' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (id == null)
			{
				reason = "Agrument 'id' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (idPassword == null)
			{
				reason = "Agrument 'idPassword' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (user == null)
			{
				reason = "Agrument 'user' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (userPassword == null)
			{
				reason = "Agrument 'userPassword' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}

			// make sure this installation has a database connection
			IXm8State xm8State = null;
			// xm8State is always null here, so every OpenSession call makes its own database
			// connection, and each session keeps its own state object.
			if (xm8State == null)
			{
				var appDatabase = new Ixrerio.App.FieldApp.AppDatabase();
				if (appDatabase.Connect(false, null, false, true, null, out reason) == false)
				{
					return ImportExportAPIResult.ErrorConnectingToDatabase;
				}
				xm8State = appDatabase.Xm8State;
			}
			
			// make sure this installation has the import/export API available
			if (!xm8State.IsAvailable(AvailableEnum.ImportExportAPI))
			{
				reason = "This installation does not allow access to the import/export API";
				return ImportExportAPIResult.APIAccessNotOnKeyCode;
			}

			// get ImportExportAPIUsers instance data
			XactDoc encryptedDoc;
			if ((xm8State.CoreTables.InstanceData.Get(InstanceDataType.ImportExportAPIUsers, out encryptedDoc) != true) || (encryptedDoc == null))
			{
				reason = "Could not verify ID";
				return ImportExportAPIResult.ErrorVerifyingAPICredentials;
			}

			// make sure this installation has valid API credentials
			var xactDoc = new EncryptedImportExportAPIUsersDoc();
			xactDoc.CloneReferenceFrom(encryptedDoc);
			var isTest = false;
			// ValidateUser also reports whether these API credentials are test credentials; that
			// flag controls database writes and usage counting for the whole session.
			if (xactDoc.ValidateUser(key, id, idPassword, out isTest) != true)
			{
				reason = "Invalid credentials";
				return ImportExportAPIResult.InvalidAPICredentials;
			}

			// make sure the user credentials are valid
			var security = new Security(xm8State);
			var loginController = new LoginController(security, null, null, null);
			var failedType = default(LoginController.FailedFieldEnum);
			if (loginController.ValidateAll(user, false, userPassword, false, false, true, out failedType, out reason) == false)
			{
				return ImportExportAPIResult.InvalidJalterelCredentials;
			}

			// make sure this installation isn't in a mobile state that requires connection
			ConfigDoc configDoc;
			if (xm8State.CoreTables.Config.Get(out configDoc) == false)
			{
				return ImportExportAPIResult.DatabaseError;
			}
			// Refuse to start a session while the installation is flagged as needing a connection.
			if (configDoc.ConnectionRequired == true)
			{
				return ImportExportAPIResult.InvalidJalterelState;
			}

			// generate the session ID
			var sessionBytes = new byte[4];
			// Draw again until the ID is unused, so that Add below never throws on a duplicate
			// key; an open session is never overwritten.
			do
			{
				_random.GetBytes(sessionBytes);
				// Masking with int.MaxValue clears the sign bit, so session IDs are always in
				// 0..int.MaxValue; for example, raw bytes that read as -5 become 2147483643. A
				// zero ID is possible, which is also the value the out parameter holds on failure.
				session = BitConverter.ToInt32(sessionBytes, 0) & int.MaxValue;
			}
			while(_sessions.ContainsKey(session));

			// create session args
			_sessions.Add(session, new ImportExportAPIArgs(id, isTest, xm8State));

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Retrieve all profiles
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="profiles">Profiles</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult GetProfiles(int session, [CanBeNull] out ProfileItem[] profiles, [CanBeNull] out string reason)
		{
			// initialize
			profiles = null;

			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}
			var xm8State = args.Xm8State;

			// get all profiles
			var joinedProfileRecs = xm8State.CoreTables.GetValidProfileRecs();
			if (joinedProfileRecs == null)
			{
				reason = "Could not load profiles from database";
				return ImportExportAPIResult.ErrorReadingDatabase;
			}

			// create profiles
			var list = new List<ProfileItem>();
			foreach (var joinedProfileRec in joinedProfileRecs)
			{
				list.Add(new ProfileItem(joinedProfileRec.Profile.Code, joinedProfileRec.Profile.Name));
			}
			profiles = list.ToArray();

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Retrieve all estimates
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="profile">Profile</param>
		/// <param name="estimates">Estimates</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult GetEstimates(int session, [CanBeNull] string profile, [CanBeNull] out EstimateItem[] estimates, [CanBeNull] out string reason)
		{
			// initialize
			estimates = null;

			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}
			var xm8State = args.Xm8State;

			// null checks
			if (profile == null)
			{
				reason = "Agrument 'profile' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}

			// check the profile
			if (CheckProfile(profile, xm8State, out reason) != true)
			{
				return ImportExportAPIResult.InvalidProfile;
			}
			// ChangeProfile switches the session's shared state, so later calls on this session
			// run under this profile.
			if (xm8State.ChangeProfile(profile, out reason) != true)
			{
				return ImportExportAPIResult.DatabaseError;
			}

			// get all estimates
			var estimate = xm8State.Xm8Tables.Estimate;
			var selectionItems = estimate.GetSelectionItems(profile, null);
			if (selectionItems == null)
			{
				reason = "Could not load estimates from database";
				return ImportExportAPIResult.ErrorReadingDatabase;
			}

			// create estimates
			var list = new List<EstimateItem>();
			foreach (var selectionItem in selectionItems)
			{
				list.Add(new EstimateItem(selectionItem.Name, selectionItem.Description));
			}
			estimates = list.ToArray();

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Create an estimate
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="profile">Profile</param>
		/// <param name="estimateName">Estimate name</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult CreateEstimate(int session, [CanBeNull] string profile, [CanBeNull] string estimateName, [CanBeNull] out string reason)
		{
			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}
			var xm8State = args.Xm8State;

			// make sure an estimate hasn't been previously opened
			if (args.EstData != null)
			{
				reason = "Session already has an open estimate";
				return ImportExportAPIResult.EstimateOpen;
			}

			// null checks
			if (profile == null)
			{
				reason = "Agrument 'profile' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (estimateName == null)
			{
				reason = "Argument 'estimateCode' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}

			// check the profile
			if (CheckProfile(profile, xm8State, out reason) != true)
			{
				return ImportExportAPIResult.InvalidProfile;
			}
			if (xm8State.ChangeProfile(profile, out reason) != true)
			{
				return ImportExportAPIResult.DatabaseError;
			}

			try
			{
				// validate the estimate name
				var projectNameStatus = ProjectNameStatusEnum.Ok;
				// The callback is expected to run before the method returns, since the status is
				// read right after. If it never fires, the initial Ok value is kept
				// and the name passes.
				ProjectNameValidation.ValidateProjectNameAsync(
					false,
					estimateName,
					profile,
					xm8State,
					(ProjectNameStatusEnum status, string projCode, string statusMessage) =>
					{
						projectNameStatus = status;
					}
				);
				if (projectNameStatus != ProjectNameStatusEnum.Ok)
				{
					// This path returns with reason left null, because CheckProfile set it to null
					// on success.
					return ImportExportAPIResult.InvalidEstimateName;
				}

				// create estimate
				var estData = Ixrerio.Busi.EstimateData.EstData.CreateNewEst(profile, estimateName, null, xm8State);

				// fill estimate defaults
				EDPL.FillEstimateDefaults(estimateName, estData, xm8State);

				var estimate = xm8State.Xm8Tables.Estimate;

				// add to database
				if ((args.IsTest != true) && (estimate.Add(xm8State, estData) != true))
				{
					reason = string.Format("Could not create estimate '{0}'", estimateName);
					return ImportExportAPIResult.DatabaseError;
				}

				// reset XML changed
				estData.ResetXMLChanged();

				// save EstData on session args
				args.EstData = estData;
			}
			catch (Exception err)
			{
				reason = err.Message;
				return ImportExportAPIResult.Exception;
			}

			// increment usage
			if (args.IsTest == false)
			{
				// Usage is counted only after the estimate is stored. A failure in SaveUsageCounts
				// is ignored, because reason is cleared just below and Success is still returned.
				xm8State.UsageCounts.IncrementUsage(Xm8Features.APICreateEstimate, args.ApiID);
				xm8State.SaveUsageCounts(out reason);
			}

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Retrieve all estimators
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="estimators">Estimators</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult GetEstimators(int session, [CanBeNull] out EstimatorItem[] estimators, [CanBeNull] out string reason)
		{
			// initialize
			estimators = null;

			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}
			var xm8State = args.Xm8State;

			// get all contacts
			var contact = xm8State.Xm8Tables.Contact;
			var selectionItems = contact.GetSelectionItems(new[] { ContactTypeEnum.Estimator });
			if (selectionItems == null)
			{
				reason = "Could not load estimators from database";
				return ImportExportAPIResult.ErrorReadingDatabase;
			}

			// create estimators
			var list = new List<EstimatorItem>();
			foreach (var selectionItem in selectionItems)
			{
				list.Add(new EstimatorItem(selectionItem.Code, selectionItem.Name));
			}
			estimators = list.ToArray();

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Retrieve all contact address types
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="types">Types</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult GetAddressTypes(int session, [CanBeNull] out AddressTypeItem[] types, [CanBeNull] out string reason)
		{
			// initialize
			types = null;

			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}
			var xm8State = args.Xm8State;

			// get all address types
			var lists = xm8State.CoreTables.Lists;
			var selectionItems = lists.GetSelectionItems(ListsType.AddressType);
			if (selectionItems == null)
			{
				reason = "Could not load address types from database";
				return ImportExportAPIResult.ErrorReadingDatabase;
			}

			// create types
			var list = new List<AddressTypeItem>();
			foreach (var selectionItem in selectionItems)
			{
				list.Add(new AddressTypeItem(selectionItem.Code, selectionItem.Desc));
			}
			types = list.ToArray();

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Retrieve all contact phone types
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="types">Types</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult GetPhoneTypes(int session, [CanBeNull] out PhoneTypeItem[] types, [CanBeNull] out string reason)
		{
			// initialize
			types = null;

			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}
			var xm8State = args.Xm8State;

			// get all phone types
			var lists = xm8State.CoreTables.Lists;
			var selectionItems = lists.GetSelectionItems(ListsType.PhoneType);
			if (selectionItems == null)
			{
				reason = "Could not load phone types from database";
				return ImportExportAPIResult.ErrorReadingDatabase;
			}

			// create types
			var list = new List<PhoneTypeItem>();
			foreach (var selectionItem in selectionItems)
			{
				list.Add(new PhoneTypeItem(selectionItem.Code, selectionItem.Desc));
			}
			types = list.ToArray();

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Set estimate info
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="info">If a member is null, the existing info is left unchanged</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult SetEstimateInfo(int session, [CanBeNull] EstimateInfo info, [CanBeNull] out string reason)
		{
			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}

			// null checks
			if (info == null)
			{
				reason = "Agrument 'info' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}

			// get EstData
			var estData = args.EstData;
			if (estData == null)
			{
				reason = "Estimate hasn't been created for this session";
				return ImportExportAPIResult.NoOpenEstimate;
			}

			// insured name
			if (info.InsuredName != null)
			{
				// validate max length
				if (info.InsuredName.Length > MaxLengthInsuredName)
				{
					reason = string.Format("Insured name '{0}' may not be longer than {1} characters", info.InsuredName, MaxLengthInsuredName);
					return ImportExportAPIResult.FieldTooLong;
				}

				// set name
				estData.Client.Name = info.InsuredName;
			}

			// estimate notes
			if (info.Notes != null)
			{
				// set notes
				estData.Info.Notes = info.Notes;
			}

			// estimator
			if (info.Estimator != null)
			{
				// get Xm8State
				var xm8State = args.Xm8State;

				// get Contact table
				var contact = xm8State.Xm8Tables.Contact;

				// select estimate
				ContactDoc contactDoc;
				// An unknown estimator code is rejected before anything is assigned, so the
				// current estimator is kept.
				if (contact.SelectDoc(ContactTypeEnum.Estimator, info.Estimator, out contactDoc) != true)
				{
					reason = string.Format("Estimator '{0}' is not valid", info.Estimator);
					return ImportExportAPIResult.InvalidEstimator;
				}

				// set estimator
				estData.Contacts.Estimator.Assign(contactDoc);
			}

			// estimate label color
			if (info.LabelColor != null)
			{
				// set color
				estData.Info.LabelColor = info.LabelColor.Value;
			}

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Add or update a contact address
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="type">Type</param>
		/// <param name="street">Street</param>
		/// <param name="city">City</param>
		/// <param name="state">State</param>
		/// <param name="zip">Zip</param>
		/// <param name="isPrimary">Primary</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult SetAddress(int session, [CanBeNull] string type, [CanBeNull] string street, [CanBeNull] string city, [CanBeNull] string state, [CanBeNull] string zip, bool isPrimary, [CanBeNull] out string reason)
		{
			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}

			// null checks
			if (type == null)
			{
				reason = "Agrument 'type' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (street == null)
			{
				reason = "Agrument 'street' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (city == null)
			{
				reason = "Agrument 'city' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (state == null)
			{
				reason = "Agrument 'state' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (zip == null)
			{
				reason = "Agrument 'zip' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}

			// get EstData
			var estData = args.EstData;
			if (estData == null)
			{
				reason = "Estimate hasn't been created for this session";
				return ImportExportAPIResult.NoOpenEstimate;
			}

			// get Xm8State
			var xm8State = args.Xm8State;

			// validate the type
			var lists = xm8State.CoreTables.Lists;
			if (lists.ItemExists(ListsType.AddressType, type) != true)
			{
				reason = string.Format("Address type '{0}' is not valid", type);
				return ImportExportAPIResult.InvalidAddressType;
			}

			// make sure we know what country the state is in
			var country = State.GuessCountryFromStateAbbrev(CountryProductType.USACAN, CountryType.USA, state);
			if (country == CountryType.UNKNOWN)
			{
				reason = string.Format("Address state '{0}' is not valid", state);
				return ImportExportAPIResult.InvalidAddressState;
			}

			// make sure the zip code is valid
			zip = zip.ToUpper();
			// The zip is checked before the street and city lengths, so a bad zip is reported
			// first when several fields are wrong.
			if (ValidateZip(zip, country, out reason) != true)
			{
				return ImportExportAPIResult.InvalidAddressZip;
			}

			// make sure the address street isn't too long
			if (street.Length > MaxLengthAddressStreet)
			{
				reason = string.Format("Address street '{0}' may not be longer than {1} characters", street, MaxLengthAddressStreet);
				return ImportExportAPIResult.FieldTooLong;
			}

			// make sure the address city isn't too long
			if (city.Length > MaxLengthAddressCity)
			{
				reason = string.Format("Address city '{0}' may not be longer than {1} characters", city, MaxLengthAddressCity);
				return ImportExportAPIResult.FieldTooLong;
			}

			// find/create address
			AddressDoc addressDoc;
			// There is at most one address per type: an existing address of this type is
			// overwritten, not added to.
			if (estData.Client.Addresses.Get(type, out addressDoc) != true)
			{
				addressDoc = new AddressDoc();
				addressDoc.Type = type;
				estData.Client.Addresses.Add(addressDoc);
			}

			// set address
			addressDoc.Format = AddressFormats.NorthAmerica;
			addressDoc.Street = street;
			addressDoc.City = city;
			addressDoc.State = state;
			addressDoc.Country = country;
			addressDoc.PostalUnformatted = zip;
			addressDoc.Primary = isPrimary;

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Add or update a contact phone
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="type">Type</param>
		/// <param name="extension">Extension</param>
		/// <param name="number">Number</param>
		/// <param name="isPrimary">Primary</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult SetPhone(int session, [CanBeNull] string type, [CanBeNull] string number, [CanBeNull] string extension, bool isPrimary, [CanBeNull] out string reason)
		{
			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}

			// null checks
			if (type == null)
			{
				reason = "Agrument 'type' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (number == null)
			{
				reason = "Agrument 'number' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (extension == null)
			{
				reason = "Agrument 'extension' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}

			// get EstData
			var estData = args.EstData;
			if (estData == null)
			{
				reason = "Estimate hasn't been created for this session";
				return ImportExportAPIResult.NoOpenEstimate;
			}

			// get Xm8State
			var xm8State = args.Xm8State;

			// validate the type
			var lists = xm8State.CoreTables.Lists;
			if (lists.ItemExists(ListsType.PhoneType, type) != true)
			{
				reason = string.Format("Phone type '{0}' is not valid", type);
				return ImportExportAPIResult.InvalidPhoneType;
			}

			// validate the numer
			if (PhoneFormatting.ValidatePhone(PhoneFormats.NorthAmerica, number) != true)
			{
				reason = string.Format("Phone number '{0}' is not valid", number);
				return ImportExportAPIResult.InvalidPhoneNumber;
			}

			// make sure the extension is valid
			foreach (var character in extension.ToCharArray())
			{
				if (char.IsDigit(character) != true)
				{
					reason = string.Format("Phone extension '{0}' is not valid", extension);
					return ImportExportAPIResult.InvalidPhoneExtension;
				}
			}

			// make sure the extension isn't too long
			if (extension.Length > MaxPhoneExtension)
			{
				reason = string.Format("Phone extension '{0}' may not be longer than {1} characters", extension, MaxPhoneExtension);
				return ImportExportAPIResult.FieldTooLong;
			}

			// find/create contact phone
			PhoneDoc contactPhone;
			// There is at most one phone per type: an existing phone of this type is overwritten.
			if (estData.Client.ContactMethods.GetPhone(type, out contactPhone) != true)
			{
				contactPhone = new PhoneDoc();
				contactPhone.Type = type;
				estData.Client.ContactMethods.AddPhone(contactPhone);
			}

			// set contact phone
			contactPhone.Format = PhoneFormats.NorthAmerica;
			contactPhone.PhoneUnformatted = number;
			contactPhone.Extension = extension;
			contactPhone.Primary = isPrimary;

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Close the session estimate
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="saveEstimate">True to save estimate, false to discard it</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult CloseEstimate(int session, bool saveEstimate, [CanBeNull] out string reason)
		{
			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}

			// get EstData
			var estData = args.EstData;
			if (estData == null)
			{
				reason = "Session doesn't have an open estimate";
				return ImportExportAPIResult.NoOpenEstimate;
			}

			// get Xm8State
			var projInfo = estData.Info;
			// The state used here is the one the estimate holds, which is the session state that
			// CreateEstimate used.
			var xm8State = estData.Xm8State;

			// if this isn't a test instance, need to update or delete the estimate
			if (args.IsTest != true)
			{
				// update
				var estimate = xm8State.Xm8Tables.Estimate;
				if (saveEstimate == true)
				{
					// An unchanged estimate is not written back; it was already stored when it was
					// created.
					if ((estData.XMLChanged == true) && (estimate.UpdateDoc(xm8State, projInfo.ProfileCode, projInfo.ProjCode, estData) != true))
					{
						reason = string.Format("Could not update estimate '{0}'", projInfo.ProjCode);
						return ImportExportAPIResult.DatabaseError;
					}
				}
				// delete
				else
				{
					// Discarding deletes the estimate row that CreateEstimate added, so an unsaved
					// estimate leaves nothing behind.
					if (estimate.Delete(projInfo.ProfileCode, projInfo.ProjCode) != true)
					{
						reason = string.Format("Could not remove estimate '{0}'", projInfo.ProjCode);
						return ImportExportAPIResult.DatabaseError;
					}
				}
			}

			// clear EstData
			args.EstData = null;

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// End the session
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult CloseSession(int session, [CanBeNull] out string reason)
		{
			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}

			// get EstData
			var estData = args.EstData;
			// A session cannot be ended while an estimate is open; CloseEstimate must run first.
			if (estData != null)
			{
				reason = "Session has an open estimate";
				return ImportExportAPIResult.EstimateOpen;
			}

			// remove session
			_sessions.Remove(session);

			reason = null;
			return ImportExportAPIResult.Success;
		}

		/// <summary>
		/// Export a rough draft report
		/// </summary>
		/// <param name="session">Session</param>
		/// <param name="profile">Profile</param>
		/// <param name="estimateName">Estimate name</param>
		/// <param name="encryptionKey">Key used to encrypt</param>
		/// <param name="encryptionIV">IV used to encrypt</param>
		/// <param name="filename">Output filename</param>
		/// <param name="reason">Failure reason if failure result returned</param>
		/// <returns>API result</returns>
		public ImportExportAPIResult ExportRoughDraftReport(int session, [CanBeNull] string profile, [CanBeNull] string estimateName, [CanBeNull] string encryptionKey, [CanBeNull] string encryptionIV, [CanBeNull] string filename, [CanBeNull] out string reason)
		{
			// get Xm8State
			ImportExportAPIArgs args;
			if (_sessions.TryGetValue(session, out args) == false)
			{
				reason = "Invalid session";
				return ImportExportAPIResult.InvalidSession;
			}

			// null checks
			if (profile == null)
			{
				reason = "Agrument 'profile' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (estimateName == null)
			{
				reason = "Agrument 'estimateName' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (encryptionKey == null)
			{
				reason = "Agrument 'encryptionKey' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (encryptionIV == null)
			{
				reason = "Agrument 'encryptionIV' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}
			if (filename == null)
			{
				reason = "Agrument 'filename' may not be null";
				return ImportExportAPIResult.InvalidParameter;
			}

			// get the encryptor
			var encryptor = GetEncryptor(encryptionKey, encryptionIV, out reason);
			if (encryptor == null)
			{
				return ImportExportAPIResult.InvalidParameter;
			}

			// create Xm8State
			var xm8State = args.Xm8State.ConstructICopy() as IXm8State;
			if (xm8State == null)
			{
				reason = "Could not validate profile";
				return ImportExportAPIResult.DatabaseError;
			}

			// check the profile
			if (CheckProfile(profile, xm8State, out reason) != true)
			{
				return ImportExportAPIResult.InvalidProfile;
			}
			if (xm8State.ChangeProfile(profile, out reason) != true)
			{
				return ImportExportAPIResult.DatabaseError;
			}

			// create estimate data
			var estData = new EstData(xm8State);

			// test mode
			if (args.IsTest == true)
			{
				// create estimate
				estData = Ixrerio.Busi.EstimateData.EstData.CreateNewEst(profile, estimateName, null, xm8State);

				// fill estimate defaults
				EDPL.FillEstimateDefaults(estimateName, estData, xm8State);
			}
			// normal mode
			else
			{
				// load estimate data
				var estimateTable = xm8State.Xm8Tables.Estimate;
				if (estimateTable.SelectDoc(profile, estimateName, estData, true, out reason) != true)
				{
					return ImportExportAPIResult.ErrorLoadingEstimate;
				}
			}

			// generate rough draft
			byte[] bytes;
			// The report is first written as plain XML to "<filename>.xml" and read back;
			// GetRoughDraftBytes deletes that file in every case, and only the encrypted result is
			// written to filename.
			if (GetRoughDraftBytes(estData, filename, out bytes, out reason) != true)
			{
				return ImportExportAPIResult.ErrorGeneratingReport;
			}

			// encrypt bytes
			if (EncryptBytes(encryptor, ref bytes, out reason) != true)
			{
				return ImportExportAPIResult.ErrorEncryptingData;
			}

			// write bytes to disk
			try
			{
				File.WriteAllBytes(filename, bytes);
			}
			catch (Exception err)
			{
				reason = err.Message;
				return ImportExportAPIResult.Exception;
			}

			// increment usage
			if (args.IsTest == false)
			{
				xm8State.UsageCounts.IncrementUsage(Xm8Features.APIExportReport, args.ApiID);
				// As in CreateEstimate, a failed usage save does not change the Success result.
				xm8State.SaveUsageCounts(out reason);
			}

			reason = null;
			return ImportExportAPIResult.Success;
		}

		#endregion
	}
}
