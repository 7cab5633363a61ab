/*
 * Holds one user's cached state, keyed by identity, instance and user code. It stores enum
 * settings, a privilege dictionary, reference documents and pairs of current and "orig" documents.
 * Each Set* method stores a current document and updates its orig partner in the same call, and
 * the copy constructor and Reset route through these setters. Serialize flattens everything into a
 * string-keyed dictionary, and Deserialize reads the same keys back. IsDifferent compares a subset
 * of that state between two caches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Core.Data;
using Core.Sys;

namespace Core.Interface.ITables {
	/// <summary>
	/// Exposes a subset of UserDoc to the front end. Helps to reduce traffic
	/// of UserDoc when only some users data required/already available.
	/// </summary>
	public class UserCache : CacheBase {

		#region Fields

		/// <summary>
		/// Nullable so "not set" stays distinct from any enum value. Serialize omits the
		/// CompanyType and InstallType keys when these are null, and Deserialize sets them back to
		/// null when a key is absent.
		/// </summary>
		internal CompanyTypeEnum? _companyType;
		internal InstallTypeEnum? _installType;
		internal AppPrivDictionary<PrivilegeEnum> _privileges;
		internal PostalTimeZonesDoc _postalTimeZones;
		internal InappropriateWordsDoc _inappropriateWords;
		internal ChangesEstimateTotalCollectionDoc _changesEstimateTotalCollection;
		internal Dictionary<CountryType, XEZipCodeData> _zipCodeData;

		/// <summary>
		/// _origUserRecord is set only by SetUserRecord and Deserialize. SetUserRecord builds a
		/// second UserRecord from the one passed in, so the two fields never point at the same
		/// object.
		/// </summary>
		internal UserRecord _userRecord;
		internal UserRecord _origUserRecord;

		/// <summary>
		/// Each document from here on is a current/orig pair. The setters update both halves
		/// together, while Deserialize fills each half from its own key.
		/// </summary>
		internal SecurityMasterDoc _securityMasterDoc;
		internal SecurityMasterDoc _origSecurityMasterDoc;
		internal SmartListsDoc _smartListsDoc;
		internal SmartListsDoc _origSmartListsDoc;
		internal LastUsedProjectsDoc _lastUsedProjectsDoc;
		internal LastUsedProjectsDoc _origLastUsedProjectsDoc;
		internal UserLastUsedDoc _userLastUsedDoc;
		internal UserLastUsedDoc _origUserLastUsedDoc;
		internal XcoSmartListsDoc _xcoCcSmartListsDoc;
		internal XcoSmartListsDoc _origXcoCcSmartListsDoc;
		internal XcoSmartListsDoc _xcoEwSmartListsDoc;
		internal XcoSmartListsDoc _origXcoEwSmartListsDoc;
		/// <summary>
		/// Only Deserialize assigns this pair here; it has no setter, and Reset leaves it alone.
		/// </summary>
		[CanBeNull]
		internal XCSearchOptionsDoc _xcSearchOptionsDoc;
		[CanBeNull]
		internal XCSearchOptionsDoc _origXCSearchOptionsDoc;
		internal DialogsDoc _dialogsDoc;
		internal DialogsDoc _origDialogsDoc;
		internal SL2sDoc _sL2sDoc;
		internal SL2sDoc _origSL2sDoc;
		
		#endregion Fields

		#region Properties

		/// <summary>
		/// Instance, Identity and UserCode together identify the cache. They are set only by the
		/// constructors and Deserialize, and IsDifferent compares them first.
		/// </summary>
		internal int Instance { get; private set; }

		internal string Identity { get; private set; }

		internal string UserCode { get; private set; }

		#endregion Properties

		#region CTor
		public UserCache(string identity, int instance, string userCode) {
			Instance = instance;
			Identity = identity;
			UserCode = userCode;
		}

		/// <summary>
		/// A null peer returns at once, leaving Instance at 0 and every reference null. Otherwise
		/// each document is rebuilt with its type's constructor and passed through its setter. The
		/// orig fields are therefore derived from the newly built current documents, not taken from
		/// the peer's orig fields.
		/// </summary>
		public UserCache(UserCache peer) {
			if (peer == null)
				return;
			Instance = peer.Instance;
			Identity = peer.Identity;
			UserCode = peer.UserCode;
			_companyType = peer._companyType;
			_installType = peer._installType;
			_privileges = peer._privileges == null ? null : new AppPrivDictionary<PrivilegeEnum>(peer._privileges);
			_postalTimeZones = peer._postalTimeZones == null ? null : new PostalTimeZonesDoc(peer._postalTimeZones);
			_inappropriateWords = peer._inappropriateWords == null ? null : new InappropriateWordsDoc(peer._inappropriateWords);
			SetUserRecord(peer._userRecord == null ? null : new UserRecord(peer._userRecord));

			SetSecurityMasterDoc(peer._securityMasterDoc == null ? null : new SecurityMasterDoc(peer._securityMasterDoc));
			SetSmartListsDoc(peer._smartListsDoc == null ? null : new SmartListsDoc(peer._smartListsDoc));
			SetLastUsedProjectsDoc(peer._lastUsedProjectsDoc == null ? null : new LastUsedProjectsDoc(peer._lastUsedProjectsDoc));
			SetUserLastUsedDoc(peer._userLastUsedDoc == null ? null : new UserLastUsedDoc(peer._userLastUsedDoc));
			SetXcoCcSmartListsDoc(peer._xcoCcSmartListsDoc == null ? null : new XcoSmartListsDoc(peer._xcoCcSmartListsDoc));
			SetXcoEwSmartListsDoc(peer._xcoEwSmartListsDoc == null ? null : new XcoSmartListsDoc(peer._xcoEwSmartListsDoc));
			SetDialogsDoc(peer._dialogsDoc == null ? null : new DialogsDoc(peer._dialogsDoc));
			SetSL2sDoc(peer._sL2sDoc == null ? null : new SL2sDoc(peer._sL2sDoc));
		}

		#endregion CTor

		#region Setters

		/// <summary>
		/// Passing null clears both halves. Any other record gets a separately constructed orig
		/// partner.
		/// </summary>
		internal void SetUserRecord(UserRecord rec) {
			_userRecord = rec;
			_origUserRecord = _userRecord == null ? null : new UserRecord(_userRecord);
		}

		/// <summary>
		/// Same pattern for every document setter: store the new document, then pass it and the
		/// orig field by reference to SetOrigXactDoc so that helper can replace the orig field.
		/// </summary>
		internal void SetSecurityMasterDoc(SecurityMasterDoc doc) {
			_securityMasterDoc = doc;
			SetOrigXactDoc(_securityMasterDoc, ref _origSecurityMasterDoc);
		}

		internal void SetSmartListsDoc(SmartListsDoc doc) {
			_smartListsDoc = doc;
			SetOrigXactDoc(_smartListsDoc, ref _origSmartListsDoc);
		}

		internal void SetLastUsedProjectsDoc(LastUsedProjectsDoc doc) {
			_lastUsedProjectsDoc = doc;
			SetOrigXactDoc(_lastUsedProjectsDoc, ref _origLastUsedProjectsDoc);
		}

		internal void SetUserLastUsedDoc(UserLastUsedDoc doc) {
			_userLastUsedDoc = doc;
			SetOrigXactDoc(_userLastUsedDoc, ref _origUserLastUsedDoc);
		}

		internal void SetXcoCcSmartListsDoc(XcoSmartListsDoc doc) {
			_xcoCcSmartListsDoc = doc;
			SetOrigXactDoc(_xcoCcSmartListsDoc, ref _origXcoCcSmartListsDoc);
		}

		internal void SetXcoEwSmartListsDoc(XcoSmartListsDoc doc) {
			_xcoEwSmartListsDoc = doc;
			SetOrigXactDoc(_xcoEwSmartListsDoc, ref _origXcoEwSmartListsDoc);
		}

		internal void SetDialogsDoc(DialogsDoc doc) {
			_dialogsDoc = doc;
			SetOrigXactDoc(_dialogsDoc, ref _origDialogsDoc);
		}

		internal void SetSL2sDoc(SL2sDoc doc) {
			_sL2sDoc = doc;
			SetOrigXactDoc(_sL2sDoc, ref _origSL2sDoc);
		}

		#endregion Setters

		#region IsDifferent

		/// <summary>
		/// Two null maps count as equal, and null against non-null counts as different. When the
		/// counts match, every key of a must also be in b with an equal TestablePrivileges value.
		/// Because the counts match, this makes the key sets identical. Example: a={X:p} and
		/// b={Y:p} both have count 1, but X is missing from b, so the result is true.
		/// </summary>
		static bool IsDifferent<T>(
			Dictionary<ApplicationEnum, TestablePrivileges<T>> a,
			Dictionary<ApplicationEnum, TestablePrivileges<T>> b) where T : IComparable {
			if (a == null)
				return b != null;
			if (b == null)
				return true;
			if (a.Count != b.Count)
				return true;
			foreach (ApplicationEnum key in a.Keys) {
				if (!b.ContainsKey(key))
					return true;
				if (TestablePrivileges<T>.IsDifferent(a[key], b[key]))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Compares only the three key values, the privileges and both security master documents.
		/// Two caches that differ only in other documents, the enums or the reference docs return
		/// false.
		/// </summary>
		public bool IsDifferent(UserCache peer) {
			if (peer == null)
				return true;
			if (Instance != peer.Instance)
				return true;
			if (Identity != peer.Identity)
				return true;
			if (UserCode != peer.UserCode)
				return true;
			if (IsDifferent(_privileges, peer._privileges))
				return true;
			if (XactDoc.IsDifferent(_securityMasterDoc, peer._securityMasterDoc))
				return true;
			if (XactDoc.IsDifferent(_origSecurityMasterDoc, peer._origSecurityMasterDoc))
				return true;
			return false;
		}

		#endregion IsDifferent

		#region Reset

		/// <summary>
		/// With userData true, every user-specific pair except the search options is cleared along
		/// with the shared items below. With false, only the security master pair, the enums, the
		/// privileges and the two reference documents are cleared. Clearing through the setters
		/// nulls the orig partners as well.
		/// </summary>
		internal void Reset(bool userData) {
			if (userData) {
				SetUserRecord(null);
				SetSmartListsDoc(null);
				SetLastUsedProjectsDoc(null);
				SetUserLastUsedDoc(null);
				SetXcoCcSmartListsDoc(null);
				SetXcoEwSmartListsDoc(null);
				SetDialogsDoc(null);
				SetSL2sDoc(null);
				// _xcSearchOptionsDoc is not cleared here.
			}
			SetSecurityMasterDoc(null);
			_companyType = null;
			_installType = null;
			ResetPrivileges();
			_postalTimeZones = null;
			_inappropriateWords = null;
		}

		internal void ResetPrivileges() {
			_privileges = null;
		}

		#endregion Reset

		#region Serialize/Deserialize

		/// <summary>
		/// Adds properties to the user dictionary
		/// </summary>
		public override void Serialize([NotNull] Dictionary<string, object> properties, SerializeFlags flags) {
			// Both flags are tested as bits of the same uint, so a caller may set either, both or
			// neither.
			bool pruneData = SysMath.IsFlagOn((uint)flags, (uint)SerializeFlags.PruneData);
			bool forERP = SysMath.IsFlagOn((uint)flags, (uint)SerializeFlags.ForERP);
			properties["Instance"] = Instance;
			properties["Identity"] = Identity;
			properties["UserCode"] = UserCode;
			// Enums are written as their integer value in string form; for example, a value of 3
			// becomes "3". Deserialize turns that back with Convert.ToInt32 and a cast.
			if (_companyType != null)
				properties["CompanyType"] = ((int)_companyType.Value).ToString();
			if (_installType != null)
				properties["InstallType"] = ((int)_installType.Value).ToString();
			// PruneData omits the two reference documents. Deserialize still calls
			// ConvertToXactDoc for them whether or not the keys are present.
			if (!pruneData) {
				AddXactDocToDictionary(properties, _postalTimeZones, "PostalTimeZones");
				AddXactDocToDictionary(properties, _inappropriateWords, "InappropriateWordsDoc");
			}

			// The user record is written as its UserDoc alone. Its InstanceType is stored under a
			// separate key just below.
			SerializeOne(
				_userRecord == null ? null : _userRecord.UserDoc, "UserDoc",
				_origUserRecord == null ? null : _origUserRecord.UserDoc, "OrigUserDoc",
				pruneData, forERP, properties);
			// The InstanceType keys are added only when properties holds the matching document key
			// after SerializeOne, so a type key never appears without its document.
			if (_userRecord != null && properties.ContainsKey("UserDoc"))
				properties["UserRecInstanceType"] = ((int)_userRecord.InstanceType).ToString();
			if (_origUserRecord != null && properties.ContainsKey("OrigUserDoc"))
				properties["OrigUserRecInstanceType"] = ((int)_origUserRecord.InstanceType).ToString();

			SerializeOne(
				_securityMasterDoc == null ? null : _securityMasterDoc, "SecurityMasterDoc",
				_origSecurityMasterDoc == null ? null : _origSecurityMasterDoc, "OrigSecurityMasterDoc",
				pruneData, forERP, properties);
			SerializeOne(
				_smartListsDoc, "SmartListsDoc",
				_origSmartListsDoc, "OrigSmartListsDoc",
				pruneData, forERP, properties);
			SerializeOne(
				_lastUsedProjectsDoc, "LastUsedProjectsDoc",
				_origLastUsedProjectsDoc, "OrigLastUsedProjectsDoc",
				pruneData, forERP, properties);
			SerializeOne(
				_userLastUsedDoc, "UserLastUsedDoc",
				_origUserLastUsedDoc, "OrigUserLastUsedDoc",
				pruneData, forERP, properties);
			SerializeOne(
				_xcoCcSmartListsDoc, "XcoCcSmartListsDoc",
				_origXcoCcSmartListsDoc, "OrigXcoCcSmartListsDoc",
				pruneData, forERP, properties);
			// These key strings must match the ones Deserialize reads character for character, or
			// the pair is not restored.
			SerializeOne(
				_xcoEwSmartListsDoc, "XcoEwSmartLitsDoc",
				_origXcoEwSmartListsDoc, "OrigXcoEwSmartLitsDoc",
				pruneData, forERP, properties);
			SerializeOne(
				_dialogsDoc, "DialogsDoc",
				_origDialogsDoc, "OrigDialogsDoc",
				pruneData, forERP, properties);
			SerializeOne(
				_sL2sDoc, "SL2sDoc",
				_origSL2sDoc, "OrigSL2sDoc",
				pruneData, forERP, properties);
			SerializeOne(_xcSearchOptionsDoc, "XCSearchOptionsDoc",
				_origXCSearchOptionsDoc, "OrigXCSearchOptionsDoc",
				pruneData, forERP, properties);
		}
		
		/// <param name="properties">Dictionary with the deserialized data.</param>
		/// <exception cref="KeyNotFoundException">if an element of <paramref name="properties"/> is not there</exception>
		/// <remarks>This pays no attention to pruneData flag - all data is written given as given.</remarks>
		public override void Deserialize(Dictionary<string, object> properties, DeserializeFlags flags) {
			// Only ForERP is read here; the DeserializeFlags are not checked for any pruning bit.
			bool forERP = SysMath.IsFlagOn((uint)flags, (uint)DeserializeFlags.ForERP);

			// Convert.ToInt32 accepts either a boxed integer or a numeric string, so both
			// dictionary forms work.
			Instance = Convert.ToInt32(properties["Instance"]);
			Identity = properties["Identity"].ToString();
			UserCode = properties["UserCode"].ToString();
			// Cleared before the ContainsKey check so an earlier value is not left behind when
			// this dictionary lacks the key.
			_companyType = null;
			if (properties.ContainsKey("CompanyType"))
				_companyType = (CompanyTypeEnum?)Convert.ToInt32(properties["CompanyType"]);
			_installType = null;
			if (properties.ContainsKey("InstallType"))
				_installType = (InstallTypeEnum?)Convert.ToInt32(properties["InstallType"]);
			_inappropriateWords = ConvertToXactDoc<InappropriateWordsDoc>(properties, "InappropriateWordsDoc");
			_postalTimeZones = ConvertToXactDoc<PostalTimeZonesDoc>(properties, "PostalTimeZones");

			// UserDoc locals are needed because the fields hold UserRecord wrappers. New
			// UserRecords are then built around the documents, and their InstanceType is restored
			// from the separate keys.
			UserDoc userDoc = null, origUserDoc = null;
			DeserializeOne(ref userDoc, "UserDoc", ref origUserDoc, "OrigUserDoc", forERP, properties);
			_userRecord = userDoc == null ? null : new UserRecord(userDoc);
			_origUserRecord = origUserDoc == null ? null : new UserRecord(origUserDoc);
			if (_userRecord != null && properties.ContainsKey("UserRecInstanceType"))
				_userRecord.InstanceType = (InstanceType)Convert.ToInt32(properties["UserRecInstanceType"]);
			if (_origUserRecord != null && properties.ContainsKey("OrigUserRecInstanceType"))
				_origUserRecord.InstanceType = (InstanceType)Convert.ToInt32(properties["OrigUserRecInstanceType"]);

			// Fields are passed by ref, so DeserializeOne writes them directly without going
			// through the setters. Each orig field comes from its "Orig..." key rather than being
			// derived from the current document.
			DeserializeOne(ref _securityMasterDoc, "SecurityMasterDoc", ref _origSecurityMasterDoc, "OrigSecurityMasterDoc", forERP, properties);
			DeserializeOne(ref _smartListsDoc, "SmartListsDoc", ref _origSmartListsDoc, "OrigSmartListsDoc", forERP, properties);
			DeserializeOne(ref _lastUsedProjectsDoc, "LastUsedProjectsDoc", ref _origLastUsedProjectsDoc, "OrigLastUsedProjectsDoc", forERP, properties);
			DeserializeOne(ref _userLastUsedDoc, "UserLastUsedDoc", ref _origUserLastUsedDoc, "OrigUserLastUsedDoc", forERP, properties);
			DeserializeOne(ref _xcoCcSmartListsDoc, "XcoCcSmartListsDoc", ref _origXcoCcSmartListsDoc, "OrigXcoCcSmartListsDoc", forERP, properties);
			DeserializeOne(ref _xcoEwSmartListsDoc, "XcoEwSmartLitsDoc", ref _origXcoEwSmartListsDoc, "OrigXcoEwSmartLitsDoc", forERP, properties);
			DeserializeOne(ref _dialogsDoc, "DialogsDoc", ref _origDialogsDoc, "OrigDialogsDoc", forERP, properties);
			DeserializeOne(ref _sL2sDoc, "SL2sDoc", ref _origSL2sDoc, "OrigSL2sDoc", forERP, properties);
			DeserializeOne(ref _xcSearchOptionsDoc, "XCSearchOptionsDoc", ref _origXCSearchOptionsDoc, "OrigXCSearchOptionsDoc", forERP, properties);
		}

		/// <exception cref="KeyNotFoundException">if an element of <paramref name="properties"/> is not there</exception>
		internal static void DeserializeKey([NotNull] Dictionary<string, object> properties, out string identity, out int instance, out string userCode) {
			// These keys are the very first to be serialized so they will be there first.
			InstanceCache.DeserializeKey(properties, out identity, out instance);
			// UserCode is read here; InstanceCache.DeserializeKey supplies identity and instance
			// from the same dictionary.
			userCode = properties["UserCode"].ToString();
		}

		#endregion Serialize/Deserialize
	}
}
