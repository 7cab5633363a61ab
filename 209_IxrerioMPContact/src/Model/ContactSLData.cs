/*
 * Translates smart-list ids into the strings, list kinds, text casing, length limits and row flags
 * that the contact module's list screens look up. It also carries a phone type name in an event
 * payload. Every method is a stateless switch. Ids a switch does not name fall through to its
 * default, so a new enum value gets the generic string, Unknown list kind, Normal casing, a length
 * of 30 and IsSingleRow true. Contact types reach the title lookups only through
 * ContactTypeToSmartListId, which first narrows them to three list ids.
 */
using System;

using static Core.MP.Model.SmartListModel;
using Core.Interface.ITables;
using static Core.Sys.TextValidator;

using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Contact.Model
{
	/// <summary>
	/// Event payload with one phone type string. The constructor sets it, and the public setter
	/// lets any holder change it later.
	/// </summary>
	public class PhoneTypeDelEventArgs : EventArgs
	{
		public string PhoneType { get; set; }

		/// <summary>
		/// Stores the argument as given, with no null or empty check, so receivers must handle
		/// either case.
		/// </summary>
		public PhoneTypeDelEventArgs(string phoneType)
		{
			PhoneType = phoneType;
		}
	}

	/// <summary>
	/// Holds no fields beyond constants, so its methods can be called in any order without setup.
	/// </summary>
	public static class ContactSLData
	{
		/// <summary>
		/// Short aliases for the list ids this module handles.
		/// </summary>
		internal const SmartListIDEnum ADDRESS = SmartListIDEnum.XM8AddressSmartListID;
		internal const SmartListIDEnum PHONE = SmartListIDEnum.XM8PhoneSmartListID;
		internal const SmartListIDEnum COMPANY = SmartListIDEnum.XM8CompanySmartListID;
		internal const SmartListIDEnum REFERENCE = SmartListIDEnum.XM8ReferenceSmartListID;
		internal const SmartListIDEnum CLAIMREP = SmartListIDEnum.XM8ClaimRepSmartListID;
		internal const SmartListIDEnum GROUP = SmartListIDEnum.XM8GroupSmartListID;
		internal const SmartListIDEnum STATUS = SmartListIDEnum.XM8StatusSmartListID;
		internal const SmartListIDEnum SOURCE = SmartListIDEnum.XM8SourceSmartListID;
		/// <summary>
		/// The two same-as ids share ListsType and length limit with ADDRESS and PHONE. They differ
		/// in IsSingleRow, which returns false for the same-as ids and true for their base lists.
		/// </summary>
		internal const SmartListIDEnum SAME_ADDRESS = SmartListIDEnum.XM8SameAsAddressSmartListID;
		internal const SmartListIDEnum SAME_PHONE = SmartListIDEnum.XM8SameAsPhoneSmartListID;
		internal const SmartListIDEnum RELATIONSHIP = SmartListIDEnum.XM8RelationshipTypeSmartListID;
		internal const SmartListIDEnum IMPORTANT_DATES = SmartListIDEnum.XM8ImportantDatesSmartListID;
		internal const SmartListIDEnum PHOTOS = SmartListIDEnum.XM8PhotosSmartListID;
		internal const SmartListIDEnum ESTIMATOR = SmartListIDEnum.XM8EstimatorSmartListID;
		internal const SmartListIDEnum AGENCY = SmartListIDEnum.XM8AgencySmartListID;
		internal const SmartListIDEnum CONTRACTOR = SmartListIDEnum.XM8ContractorSmartListID;
		internal const SmartListIDEnum INSURER = SmartListIDEnum.XM8InsurerSmartListID;
		internal const SmartListIDEnum CONTACT = SmartListIDEnum.XM8ContactSmartListID;

		/// <summary>
		/// Maps an id to the ListsType of its backing type table. The same-as ids reuse their base
		/// list's type, so both SAME_PHONE and PHONE give PhoneType. Company-kind, contact and
		/// photo ids have no list type here and yield Unknown, as does any unnamed value.
		/// </summary>
		public static ListsType ConvertToListsType(SmartListIDEnum smartListId)
		{
			switch(smartListId)
			{
				case SmartListIDEnum.XM8AddressSmartListID:
				case SmartListIDEnum.XM8SameAsAddressSmartListID:
					return ListsType.AddressType;
				case SmartListIDEnum.XM8PhoneSmartListID:
				case SmartListIDEnum.XM8SameAsPhoneSmartListID:
					return ListsType.PhoneType;
				case SmartListIDEnum.XM8GroupSmartListID:
					return ListsType.ContactGroup;
				case SmartListIDEnum.XM8StatusSmartListID:
					return ListsType.ContactStatus;
				case SmartListIDEnum.XM8SourceSmartListID:
					return ListsType.ContactSource;
				case SmartListIDEnum.XM8RelationshipTypeSmartListID:
					return ListsType.RelationshipType;
				case SmartListIDEnum.XM8ImportantDatesSmartListID:
					return ListsType.ImportantDateType;
				default:
					return ListsType.Unknown;
			}
		}

		/// <summary>
		/// Only photo and company-kind ids have their own label. Every other id, including address
		/// and phone, gets the generic type label.
		/// </summary>
		public static string GetDisplayName(SmartListIDEnum smartListId)
		{
			switch(smartListId)
			{
				case SmartListIDEnum.XM8PhotosSmartListID:
					return RS.CONTACT_NAME;
				case SmartListIDEnum.XM8CompanySmartListID:
					return RS.CONTACT_COMPANY;
				case SmartListIDEnum.XM8ReferenceSmartListID:
					return RS.CONTACT_REF;
				case SmartListIDEnum.XM8ClaimRepSmartListID:
					return RS.CONTACT_REP;
				case SmartListIDEnum.XM8EstimatorSmartListID:
					return RS.CONTACT_EST;
				case SmartListIDEnum.XM8AgencySmartListID:
					return RS.CONTACT_AGENCY;
				case SmartListIDEnum.XM8ContractorSmartListID:
					return RS.CONTACT_CONTRACTOR;
				case SmartListIDEnum.XM8InsurerSmartListID:
					return RS.CONTACT_INS;
				case SmartListIDEnum.XM8ContactSmartListID:
					return RS.CONTACT_CONTACT;
				default:
					return RS.CONTACT_TYPE;
			}
		}

		/// <summary>
		/// Narrows a contact type to one of three list ids. Adjuster goes to the claim rep list,
		/// Estimator to the estimator list, and Contact or any other value to the contact list.
		/// </summary>
		public static SmartListIDEnum ContactTypeToSmartListId(ContactTypeEnum type)
		{
			switch (type)
			{
				case ContactTypeEnum.Adjuster:
					return SmartListIDEnum.XM8ClaimRepSmartListID;
				case ContactTypeEnum.Estimator:
					return SmartListIDEnum.XM8EstimatorSmartListID;
				case ContactTypeEnum.Contact:
				default:
					return SmartListIDEnum.XM8ContactSmartListID;
			}
		}

		/// <summary>
		/// Example: Estimator maps to XM8EstimatorSmartListID, which the id overload turns into
		/// RS.CONTACT_ADD_ESTIMATOR. Because of the narrowing, only three of that overload's cases
		/// can be reached from here.
		/// </summary>
		public static string GetAddingTitle(ContactTypeEnum type)
		{
			return GetAddingTitle(ContactTypeToSmartListId(type));
		}

		/// <summary>
		/// The same-as ids are not named here, so they get the generic add title rather than the
		/// address or phone one.
		/// </summary>
		public static string GetAddingTitle(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.XM8AddressSmartListID:
					return RS.CONTACT_ADD_ADDRESS_TYPE;
				case SmartListIDEnum.XM8AgencySmartListID:
					return RS.CONTACT_ADD_AGENCY;
				case SmartListIDEnum.XM8ClaimRepSmartListID:
					return RS.CONTACT_ADD_CR;
				case SmartListIDEnum.XM8CompanySmartListID:
					return RS.CONTACT_ADD_COMPANY;
				case SmartListIDEnum.XM8ContactSmartListID:
					return RS.CONTACT_ADD_CONTACT;
				case SmartListIDEnum.XM8ContractorSmartListID:
					return RS.CONTACT_ADD_CONTRACTOR;
				case SmartListIDEnum.XM8EstimatorSmartListID:
					return RS.CONTACT_ADD_ESTIMATOR;
				case SmartListIDEnum.XM8GroupSmartListID:
					return RS.CONTACT_ADD_GROUP;
				case SmartListIDEnum.XM8ImportantDatesSmartListID:
					return RS.CONTACT_ADD_DATA_TYPE;
				case SmartListIDEnum.XM8InsurerSmartListID:
					return RS.CONTACT_ADD_INS;
				case SmartListIDEnum.XM8PhoneSmartListID:
					return RS.CONTACT_ADD_PHONE_TYPE;
				case SmartListIDEnum.XM8PhotosSmartListID:
					return RS.CONTACT_ADD_PHOTO;
				case SmartListIDEnum.XM8ReferenceSmartListID:
					return RS.CONTACT_ADD_REF;
				case SmartListIDEnum.XM8RelationshipTypeSmartListID:
					return RS.CONTACT_ADD_REL_TYPE;
				case SmartListIDEnum.XM8SourceSmartListID:
					return RS.CONTACT_ADD_SOURCE;
				case SmartListIDEnum.XM8StatusSmartListID:
					return RS.CONTACT_ADD_STATUS;
				default:
					return RS.CONTACT_ADD_TYPE;
			}
		}

		/// <summary>
		/// Uses the same narrowing as GetAddingTitle(ContactTypeEnum). An Adjuster gets the claim
		/// rep edit title, and an unlisted contact type gets the contact one.
		/// </summary>
		public static string GetEditingTitle(ContactTypeEnum type)
		{
			return GetEditingTitle(ContactTypeToSmartListId(type));
		}

		/// <summary>
		/// Names the same ids as GetAddingTitle, with the same-as ids falling to the generic edit
		/// title. Keep the two switches in step when adding an id, or add and edit dialogs will
		/// show mismatched titles.
		/// </summary>
		public static string GetEditingTitle(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.XM8AddressSmartListID:
					return RS.CONTACT_EDIT_ADDRESS_TYPE;
				case SmartListIDEnum.XM8AgencySmartListID:
					return RS.CONTACT_EDIT_AGENCY;
				case SmartListIDEnum.XM8ClaimRepSmartListID:
					return RS.CONTACT_EDIT_CR;
				case SmartListIDEnum.XM8CompanySmartListID:
					return RS.CONTACT_EDIT_COMPANY;
				case SmartListIDEnum.XM8ContactSmartListID:
					return RS.CONTACT_EDIT_CONTACT;
				case SmartListIDEnum.XM8ContractorSmartListID:
					return RS.CONTACT_EDIT_CONTRACTOR;
				case SmartListIDEnum.XM8EstimatorSmartListID:
					return RS.CONTACT_EDIT_ESTIMATOR;
				case SmartListIDEnum.XM8GroupSmartListID:
					return RS.CONTACT_EDIT_GROUP;
				case SmartListIDEnum.XM8ImportantDatesSmartListID:
					return RS.CONTACT_EDIT_DATA_TYPE;
				case SmartListIDEnum.XM8InsurerSmartListID:
					return RS.CONTACT_EDIT_INS;
				case SmartListIDEnum.XM8PhoneSmartListID:
					return RS.CONTACT_EDIT_PH_TYPE;
				case SmartListIDEnum.XM8PhotosSmartListID:
					return RS.CONTACT_EDIT_PHOTO;
				case SmartListIDEnum.XM8ReferenceSmartListID:
					return RS.CONTACT_EDIT_REF;
				case SmartListIDEnum.XM8RelationshipTypeSmartListID:
					return RS.CONTACT_EDIT_REL_TYPE;
				case SmartListIDEnum.XM8StatusSmartListID:
					return RS.CONTACT_EDIT_STATUS;
				case SmartListIDEnum.XM8SourceSmartListID:
					return RS.CONTACT_EDIT_SOURCE;
				default:
					return RS.CONTACT_EDIT_TYPE;
			}
		}

		/// <summary>
		/// Picks the predefined-entry message for an id. The same-as ids and any unnamed id fall to
		/// the generic message.
		/// </summary>
		public static string GetPredefinedMessage(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.XM8AddressSmartListID:
					return RS.CONTACT_PREDEFINED_ADDR_TYPE;
				case SmartListIDEnum.XM8ContactSmartListID:
					return RS.CONTACT_PREDEFINED_CONTACT_TYPE;
				case SmartListIDEnum.XM8PhoneSmartListID:
					return RS.CONTACT_PREDEFINED_PH_TYPE;
				case SmartListIDEnum.XM8GroupSmartListID:
					return RS.CONTACT_PREDEFINED_GRP_TYPE;
				case SmartListIDEnum.XM8StatusSmartListID:
					return RS.CONTACT_PREDEFINED_STATUS;
				case SmartListIDEnum.XM8SourceSmartListID:
					return RS.CONTACT_PREDEFINED_SOURCE;
				case SmartListIDEnum.XM8RelationshipTypeSmartListID:
					return RS.CONTACT_PREDEFINED_REL_TYPES;
				case SmartListIDEnum.XM8ImportantDatesSmartListID:
					return RS.CONTACT_PREDEFINED_IMPORTANT_DATES_TYPES;
				case SmartListIDEnum.XM8PhotosSmartListID:
					return RS.CONTACT_PREDEFINED_PHOTO;
				case SmartListIDEnum.XM8CompanySmartListID:
					return RS.CONTACT_PREDEFINED_COMPANY_TYPE;
				case SmartListIDEnum.XM8ReferenceSmartListID:
					return RS.CONTACT_PREDEFINED_REL_TYPES;
				case SmartListIDEnum.XM8ClaimRepSmartListID:
					return RS.CONTACT_PREDEFINED_CR;
				case SmartListIDEnum.XM8EstimatorSmartListID:
					return RS.CONTACT_PREDEFINED_ESTIMATOR_TYPE;
				case SmartListIDEnum.XM8AgencySmartListID:
					return RS.CONTACT_PREDEFINED_AGENCY_TYPE;
				case SmartListIDEnum.XM8ContractorSmartListID:
					return RS.CONTACT_PREDEFINED_CONTRACTOR_TYPE;
				case SmartListIDEnum.XM8InsurerSmartListID:
					return RS.CONTACT_PREDEFINED_INSURER_TYPE;
				default:
					return RS.CONTACT_PREDEFINED_TYPE;
			}
		}

		/// <summary>
		/// Only the group, status, source, relationship and important-date lists return Upper.
		/// Address, phone, company-kind, photo, contact and same-as ids all return Normal.
		/// </summary>
		public static CharacterCasing GetCharacterCasing(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.XM8GroupSmartListID:
				case SmartListIDEnum.XM8StatusSmartListID:
				case SmartListIDEnum.XM8SourceSmartListID:
				case SmartListIDEnum.XM8RelationshipTypeSmartListID:
				case SmartListIDEnum.XM8ImportantDatesSmartListID:
					return CharacterCasing.Upper;
				default:
					return CharacterCasing.Normal;
			}
		}

		/// <summary>
		/// Gives the length limit for a type name. Address and phone lists and their same-as ids
		/// allow 12. Company, claim rep, reference, estimator and contractor allow 160. Group and
		/// source allow 32. Status, relationship, important dates and photos allow 20, and agency
		/// allows 15. Contact and insurer are not named, so they take the default of 30, as does
		/// any new id.
		/// </summary>
		public static int GetMaxTypeNameLength(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.XM8AddressSmartListID:
				case SmartListIDEnum.XM8SameAsAddressSmartListID:
					return 12;
				case SmartListIDEnum.XM8CompanySmartListID:
				case SmartListIDEnum.XM8ClaimRepSmartListID:
				case SmartListIDEnum.XM8ReferenceSmartListID:
					return 160;
				case SmartListIDEnum.XM8PhoneSmartListID:
				case SmartListIDEnum.XM8SameAsPhoneSmartListID:
					return 12;
				case SmartListIDEnum.XM8GroupSmartListID:
					return 32;
				case SmartListIDEnum.XM8StatusSmartListID:
					return 20;
				case SmartListIDEnum.XM8SourceSmartListID:
					return 32;
				case SmartListIDEnum.XM8RelationshipTypeSmartListID:
					return 20;
				case SmartListIDEnum.XM8ImportantDatesSmartListID:
					return 20;
				case SmartListIDEnum.XM8PhotosSmartListID:
					return 20;
				case SmartListIDEnum.XM8EstimatorSmartListID:
				case SmartListIDEnum.XM8ContractorSmartListID:
					return 160;
				case SmartListIDEnum.XM8AgencySmartListID:
					return 15;
				default:
					return 30;
			}
		}

		/// <summary>
		/// Returns false for the two same-as ids and for the company, contact, claim rep and
		/// reference lists. It returns true for every other id, including agency, estimator,
		/// contractor and insurer.
		/// </summary>
		public static bool IsSingleRow(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.XM8SameAsAddressSmartListID:
				case SmartListIDEnum.XM8SameAsPhoneSmartListID:
				case SmartListIDEnum.XM8CompanySmartListID:
				case SmartListIDEnum.XM8ContactSmartListID:
				case SmartListIDEnum.XM8ClaimRepSmartListID:
				case SmartListIDEnum.XM8ReferenceSmartListID:
					return false;
				default:
					return true;
			}
		}

		/// <summary>
		/// Every list gets TypeName as its unique column, whatever id is passed.
		/// </summary>
		public static string GetUniqueColumn(SmartListIDEnum smartListId)
		{
			return "TypeName";
		}

		/// <summary>
		/// Unlike the add and edit title switches, this one names the two same-as ids, giving them
		/// their own titles instead of the default.
		/// </summary>
		public static string GetSmartListTitle(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.XM8AddressSmartListID:
					return RS.CONTACT_SL_ADDRESS;
				case SmartListIDEnum.XM8AgencySmartListID:
					return RS.CONTACT_AGENCY_SL;
				case SmartListIDEnum.XM8ClaimRepSmartListID:
					return RS.CONTACT_SL_CR;
				case SmartListIDEnum.XM8CompanySmartListID:
					return RS.CONTACT_SL_COMPANY;
				case SmartListIDEnum.XM8ContractorSmartListID:
					return RS.CONTACT_CONTRACTOR_SL;
				case SmartListIDEnum.XM8ContactSmartListID:
					return RS.CONTACT_SL_CONTACTS;
				case SmartListIDEnum.XM8EstimatorSmartListID:
					return RS.CONTACT_EST_SL;
				case SmartListIDEnum.XM8GroupSmartListID:
					return RS.CONTACT_SL_GROUP;
				case SmartListIDEnum.XM8InsurerSmartListID:
					return RS.CONTACT_INS_SL;
				case SmartListIDEnum.XM8PhoneSmartListID:
					return RS.CONTACT_SL_PHONE;
				case SmartListIDEnum.XM8ReferenceSmartListID:
					return RS.CONTACT_REF_SL;
				case SmartListIDEnum.XM8SourceSmartListID:
					return RS.CONTACT_SL_SOURCE;
				case SmartListIDEnum.XM8StatusSmartListID:
					return RS.CONTACT_SL_STATUS;
				case SmartListIDEnum.XM8SameAsAddressSmartListID:
					return RS.CONTACT_SAME_ADDRESS;
				case SmartListIDEnum.XM8SameAsPhoneSmartListID:
					return RS.CONTACT_SAME_PHONE;
				case SmartListIDEnum.XM8RelationshipTypeSmartListID:
					return RS.CONTACT_SL_REL;
				case SmartListIDEnum.XM8ImportantDatesSmartListID:
					return RS.CONTACT_SL_DATA_TYPE;
				case SmartListIDEnum.XM8PhotosSmartListID:
					return RS.CONTACT_SL_PHOTO;
				default:
					return RS.CONTACT_SL_TYPE;
			}
		}

		/// <summary>
		/// Returns a fixed, non-localised company type string rather than a resource. Insurer and
		/// Reference both give "Reference". Any id not named, including plain Company and
		/// non-company lists such as phone, gives "Company".
		/// </summary>
		public static string GetCompanyType(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.XM8AgencySmartListID:
					return "Agency";
				case SmartListIDEnum.XM8ContractorSmartListID:
					return "Contractor";
				case SmartListIDEnum.XM8InsurerSmartListID:
				case SmartListIDEnum.XM8ReferenceSmartListID:
					return "Reference";
				default:
					return "Company";
			}
		}
	}
}
