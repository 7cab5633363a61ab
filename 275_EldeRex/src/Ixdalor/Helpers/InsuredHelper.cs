/*
 * Gives the insured-contact screen its permissions and field limits, and reads and writes the
 * insured contact on the project's estimate document. Every read or write wraps the document's
 * client contact in a new ContactModel, built with the Xm8 operations object passed in at
 * construction, which may be null. FetchInsuredData turns that contact into InsuredData with JSON
 * phones and addresses. SaveInsuredData rebuilds a contact from such data and saves it.
 * AddOrUpdateAddress merges a single address into the stored list and saves. The two insight
 * checks share one gate: login first, then assignment or feature availability, then any missing
 * roof measurement info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Shared;
using Shared.Interfaces;
using Shared.Logging;
using Shared.Models;
using Shared.Project;
using Shared.Project.Personnel;
using Shared.Res;
using Shared.Util;
using Shared.Xm8Operations;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Xm8Operations;

namespace Ixdalor.Helpers
{
	/// <summary>
	/// Contract used by the insured screens; every member reads from or writes to the project model
	/// and preferences given to InsuredHelper.
	/// </summary>
	public interface IInsuredHelper
	{
		bool IsLoggedOut { get; }
		bool IsClaimReadOnly { get; }
		bool CanEditName { get; }
		bool IsProjectNameReadOnly { get; }
		bool ShouldDoProjectNameEditingInline { get; }
		bool IsEmailShown { get; }
		bool IsMortgageesShown { get; }
		bool CanEditAddress { get; }
		int MaxNumberCharsProjectName { get; }
		int MaxNumberCharsInsuredName { get; }
		int MaxNumberCharsEmailAddress { get; }

		List<string> GetAddressTypes();
		string GetProfileCode();
		string GetDefaultPhoneType();
		string GetDefaultAddressType();
		bool ShouldForcePrimaryAddress(bool isAdding, int existingAddressCount, bool isAlreadyPrimary);
		bool ShouldBroadcastPostalCodeChange(string type);
		bool CanRequestRoofInsight(out string error);
		bool CanRequestPropertyInsight(out string error);
		bool ShouldAttemptProjectRename(string projectNameCandidate);
		void HasMeasurementProviders(bool forProperty, Action<bool> onComplete);
		AddressModel GetDefaultAddressModel();
		List<AddressModel> GetSameAsAddressCandidates(AddressModel currentAddressModel);
		InsuredData FetchInsuredData();
		void SaveInsuredData(InsuredData insuredData);
		void AddOrUpdateAddress(AddressModel addressModel, string originalAddressType);
	}

	public class InsuredHelper : IInsuredHelper
	{
		private readonly IProjectModel _projectModel;
		private readonly IPreferences _prefs;
		private readonly IXm8EstDataOperations _xm8EstDataOperations;

		/// <summary>
		/// Passes null for the Xm8 operations, so every ContactModel built by this instance
		/// receives null for that argument.
		/// </summary>
		public InsuredHelper(IProjectModel projectModel, IPreferences prefs)
			: this(projectModel, prefs, null)
		{
		}

		public InsuredHelper(IProjectModel projectModel, IPreferences prefs, IXm8EstDataOperations xm8EstDataOperations)
		{
			_projectModel = projectModel;
			_prefs = prefs;
			_xm8EstDataOperations = xm8EstDataOperations;
		}

		public bool IsClaimReadOnly => _projectModel.AdminInfo.IsClaimReadOnly;

		/// <summary>
		/// Inline project-name editing is on for every profile code except exactly "2T".
		/// </summary>
		public bool ShouldDoProjectNameEditingInline => _projectModel.EstKey.ProfileCode != "2T";

		/// <summary>
		/// The name is locked either when the whole claim is read-only or when the admin info says
		/// the project cannot be renamed.
		/// </summary>
		public bool IsProjectNameReadOnly => IsClaimReadOnly || !_projectModel.AdminInfo.CanBeRenamed;

		/// <summary>
		/// Non-assignment projects skip the NameEnabledForAsgn check, but a read-only claim blocks
		/// editing in every case.
		/// </summary>
		public bool CanEditName => (!_projectModel.IsAssignment || _projectModel.EstimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.NameEnabledForAsgn)) && !IsClaimReadOnly;

		public bool CanEditAddress => (!_projectModel.IsAssignment || _projectModel.EstimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.AddressEnabledForAsgn)) && !IsClaimReadOnly;

		public bool IsLoggedOut => !_prefs.IsLoggedIn;

		public bool IsEmailShown => _projectModel.AdminInfo.IsEmailShown;

		/// <summary>
		/// Mortgagees are shown only in the Jalterel One build and only when the mortgagee dialog
		/// is available.
		/// </summary>
		public bool IsMortgageesShown => Shared.Util.Constants.IsJalterelOne() && _projectModel.EstimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.Mortgagee);

		/// <summary>
		/// Fixed limits of 20, 160 and 320 characters for the project name, insured name and email.
		/// </summary>
		public int MaxNumberCharsProjectName => 20;

		public int MaxNumberCharsInsuredName => 160;

		public int MaxNumberCharsEmailAddress => 320;

		/// <summary>
		/// Exact, case-sensitive match, so only the "Property" type returns true; "property" or
		/// "Mailing" return false.
		/// </summary>
		public bool ShouldBroadcastPostalCodeChange(string type) => type == "Property";

		/// <summary>
		/// Both insight checks run the same gate in CanRequestInsight and differ only in the header
		/// used for the missing-info message.
		/// </summary>
		public bool CanRequestRoofInsight(out string error) => CanRequestInsight(RS.ERR_CANNOT_CREATE_ROOF_INSIGHT, out error);

		public bool CanRequestPropertyInsight(out string error) => CanRequestInsight(RS.ERR_CANNOT_CREATE_PROPERTY_INSIGHT, out error);

		/// <summary>
		/// The comparison is ordinal, so a change in case alone ("Smith" to "smith") still counts
		/// as a rename when the name is editable.
		/// </summary>
		public bool ShouldAttemptProjectRename(string projectNameCandidate) =>
			!IsProjectNameReadOnly && !string.Equals(projectNameCandidate, _projectModel.EstKey.ProjectName, StringComparison.Ordinal);

		/// <summary>
		/// Filters the translated address types through IsAddressTypeAllowed; for a non-assignment
		/// project every type passes.
		/// </summary>
		public List<string> GetAddressTypes() => AddressModel.AddressTypesTranslated.Where(addressType => IsAddressTypeAllowed(_projectModel, addressType)).ToList();

		public string GetProfileCode() => _projectModel.EstKey.ProfileCode;

		public string GetDefaultPhoneType() => "Home";

		public string GetDefaultAddressType() => "Property";

		/// <summary>
		/// Reads through a fresh contact model, so the result reflects the document's client
		/// contact as it is at call time.
		/// </summary>
		public InsuredData FetchInsuredData()
		{
			var insuredCM = GetDefaultInsuredContactModel();
			return new InsuredData()
			{
				ProjectName = _projectModel.EstKey.ProjectName,
				Name = insuredCM.Name,
				Email = insuredCM.Email,
				Phones = insuredCM.Phones.Select(phoneModel => phoneModel.CreatePhoneJSON()).ToArray(),
				Addresses = insuredCM.Addresses.Select(addressModel => addressModel.CreateAddressJSON()).ToArray()
			};
		}

		/// <summary>
		/// Replaces the client contact's name, email, phones and addresses with the incoming ones
		/// rather than merging; Phones and Addresses must not be null, because LINQ Select throws
		/// on a null source.
		/// </summary>
		public void SaveInsuredData(InsuredData insuredData)
		{
			var estimateDoc = _projectModel.EstimateData.EstimateDoc;
			var contactModel = new ContactModel(AdminContactType.None, estimateDoc.Contacts.Client, _xm8EstDataOperations)
			{
				Name = insuredData.Name,
				Email = insuredData.Email,
				Phones = insuredData.Phones.Select(phone =>
				{
					var phoneModel = new PhoneModel();
					phoneModel.FromPhoneJSON(phone);
					return phoneModel;
				}).ToList(),
				Addresses = insuredData.Addresses.Select(addressJSON => new AddressModel(addressJSON)).ToList()
			};
			contactModel.SaveToContactDoc(true);
		}

		public void AddOrUpdateAddress(AddressModel addressModel, string originalAddressType)
		{
			// A null address returns before anything is loaded or saved.
			if (addressModel == null)
			{
				return;
			}

			var insuredCM = GetDefaultInsuredContactModel();
			var addressModels = insuredCM.Addresses;
			// Matches on either the new type or the type the address had before editing, so
			// retyping an address replaces its old entry; only the first match is used.
			int existingIndex = addressModels.FindIndex(address => address.AddressType == addressModel.AddressType || address.AddressType == originalAddressType);
			if (existingIndex == -1)
			{
				// A new primary address goes to the front of the list after every other address
				// loses its primary flag; a non-primary one is appended.
				if (addressModel.IsPrimary)
				{
					addressModels.ForEach(address => address.IsPrimary = false);
					addressModels.Insert(0, addressModel);
				}
				else
				{
					addressModels.Add(addressModel);
				}

				LogAddressAddedAnalytic(addressModel);
			}
			else
			{
				// Addresses that pointed "same as" the old or new type are repointed to the new
				// type and take its fields. When the edited address is primary, every listed
				// entry, including the one being replaced, loses its primary flag.
				foreach (var address in addressModels)
				{
					if (address.SameAsType == addressModel.AddressType || address.SameAsType == originalAddressType)
					{
						address.SameAsType = addressModel.AddressType;
						address.CopyAddressFields(addressModel);
					}

					if (addressModel.IsPrimary)
					{
						address.IsPrimary = false;
					}
				}

				// The replacement happens after the loop, so the stale entry the loop touched at
				// this index is overwritten by the edited model.
				addressModels[existingIndex] = addressModel;
				LogAddressUpdatedAnalytic(addressModel);
			}

			// Both the add path and the update path end in this single save.
			insuredCM.SaveToContactDoc(true);
		}

		/// <summary>
		/// Forwards the profile code and property flag to the measurement provider check and passes
		/// its answer on; a null callback is ignored.
		/// </summary>
		public void HasMeasurementProviders(bool forProperty, Action<bool> onComplete)
		{
			var operations = new Xm8EstimateOperations(_projectModel.EstimateData.Xm8State);
			operations.HasMeasurementProviders(GetProfileCode(), forProperty, hasProperty =>
			{
				onComplete?.Invoke(hasProperty);
			});
		}

		public AddressModel GetDefaultAddressModel()
		{
			// Country comes from the region preference; the address type starts empty rather than
			// at the default "Property".
			return new AddressModel((Jalterel.Core.Project.CountryType)RegionLanguage.GetCountryType(_prefs.RegionFormat, RegionUtil.IsGlobal)) { AddressType = string.Empty };
		}

		public bool ShouldForcePrimaryAddress(bool isAdding, int existingAddressCount, bool isAlreadyPrimary)
		{
			// Worked cases: adding with 0 existing gives true; editing when exactly 1 exists gives
			// true; editing an already-primary address gives true; adding with 2 existing gives
			// false.
			return (isAdding && existingAddressCount == 0) || (!isAdding && existingAddressCount == 1) || (!isAdding && isAlreadyPrimary);
		}

		public List<AddressModel> GetSameAsAddressCandidates(AddressModel currentAddressModel)
		{
			return GetDefaultInsuredContactModel().GetSameAsAddressCandidates(currentAddressModel);
		}

		/// <summary>
		/// Non-assignment projects allow every type; on assignments, types flagged as locked are
		/// allowed only when AddressEnabledForAsgn is available.
		/// </summary>
		private static bool IsAddressTypeAllowed(IProjectModel projectModel, string type)
		{
			if (!projectModel.IsAssignment)
			{
				return true;
			}

			if (!Ixrerio.Data.Contact.AddressDoc.isLockedAssignmentType(type))
			{
				return true;
			}

			return projectModel.EstimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.AddressEnabledForAsgn);
		}

		private bool CanRequestInsight(string errorHeaderBase, out string error)
		{
			// Logged out returns false with a null error, so the caller gets no message to show.
			if (IsLoggedOut)
			{
				error = null;
				return false;
			}

			var estimateData = _projectModel.EstimateData;
			var isNewRoofDiagramEnabled = estimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.AllowRoofRequestNonAssignments);
			var canRequestRoofDiagram = _projectModel.IsAssignment || isNewRoofDiagramEnabled;
			// Fails with NOT_AN_ASSIGNMENT when the project is not an assignment and the
			// non-assignment roof request feature is unavailable.
			if (!canRequestRoofDiagram)
			{
				error = RS.NOT_AN_ASSIGNMENT;
				return false;
			}

			// The boolean result of Get is ignored; propertyAddress is passed on as whatever the
			// out parameter received.
			estimateData.EstimateDoc.Contacts.Client.Addresses.Get("Property", out var propertyAddress);

			// Uses the ClaimRep contact when the ClaimRep feature is available, otherwise the
			// Estimator contact.
			var roofDocUpdater = estimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.ClaimRep)
				? estimateData.EstimateDoc.Contacts.ClaimRep
				: estimateData.EstimateDoc.Contacts.Estimator;

			var missingInfo = Ixrerio.Busi.EstimateData.EstData.GetMissingRoofMeasurementInfo(false, propertyAddress, roofDocUpdater, estimateData.EstimateDoc.Adm.CoverageLossInfo.Claim, estimateData.Xm8State);
			if (missingInfo.Any())
			{
				// Appends the comma-joined missing items to the header; for header "H" and items
				// "A" and "B" the error reads "H A, B".
				var formatString = errorHeaderBase + " {0}";
				error = string.Format(formatString, string.Join(", ", missingInfo));
				return false;
			}

			error = null;
			return true;
		}

		/// <summary>
		/// Builds a new wrapper around the client contact on every call; nothing is cached between
		/// calls.
		/// </summary>
		private ContactModel GetDefaultInsuredContactModel()
		{
			return new ContactModel(AdminContactType.None, _projectModel.EstimateData.EstimateDoc.Contacts.Client, _xm8EstDataOperations);
		}

		/// <summary>
		/// Logs the untranslated address and same-as types plus whether the second and third street
		/// lines are non-empty.
		/// </summary>
		private void LogAddressAddedAnalytic(AddressModel addressModel)
		{
			ContactsLogger.AddressAdded(addressModel.UntranslatedAddressType, addressModel.UntranslatedSameAsType, !string.IsNullOrEmpty(addressModel.Street2),
				!string.IsNullOrEmpty(addressModel.Street3));
		}

		private void LogAddressUpdatedAnalytic(AddressModel addressModel)
		{
			ContactsLogger.AddressUpdated(addressModel.UntranslatedAddressType, addressModel.UntranslatedSameAsType, !string.IsNullOrEmpty(addressModel.Street2),
				!string.IsNullOrEmpty(addressModel.Street3));
		}
	}
}
