using System;

using Core.MP.Model.SmartListModel;
using Core.Interface.ITables;
using Core.Sys.TextValidator;

using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Contact.Model
{
	/// <summary>
	/// Carries the name of the phone type involved in a deletion.
	/// </summary>
	public class PhoneTypeDelEventArgs : EventArgs
	{
		public string PhoneType { get; set; }

		public PhoneTypeDelEventArgs(string phoneType)
		{
			PhoneType = phoneType;
		}
	}

	/// <summary>
	/// Maps each list id to its per-list settings for the contact module. Each method switches on
	/// the id and falls back to a generic value, so an unknown id never throws.
	/// </summary>
	public static class ContactSLData
	{
		/// <summary>
		/// Short aliases for the list ids this module handles. The claim-rep alias refers to the
		/// claim-type list.
		/// </summary>
		internal const SmartListIDEnum ADDRESS = SmartListIDEnum.ADDRESS_LIST;
		internal const SmartListIDEnum PHONE = SmartListIDEnum.PHONE_LIST;
		internal const SmartListIDEnum COMPANY = SmartListIDEnum.COMPANY_LIST;
		internal const SmartListIDEnum REFERENCE = SmartListIDEnum.REF_LIST;
		internal const SmartListIDEnum CLAIMREP = SmartListIDEnum.CLAIMTYPE_LIST;
		internal const SmartListIDEnum GROUP = SmartListIDEnum.CONTGRP_LIST;
		internal const SmartListIDEnum STATUS = SmartListIDEnum.CONTSTATUS_LIST;
		internal const SmartListIDEnum SOURCE = SmartListIDEnum.CONTSRC_LIST;
		internal const SmartListIDEnum SAME_ADDRESS = SmartListIDEnum.SAME_ADDRESSES_LIST;
		internal const SmartListIDEnum SAME_PHONE = SmartListIDEnum.SAME_PHONES_LIST;
		internal const SmartListIDEnum RELATIONSHIP = SmartListIDEnum.RELATIONSHIP_LIST;
		internal const SmartListIDEnum IMPORTANT_DATES = SmartListIDEnum.IMPORTANT_DATES_LIST;
		internal const SmartListIDEnum PHOTOS = SmartListIDEnum.PHOTOS_LIST;
		internal const SmartListIDEnum ESTIMATOR = SmartListIDEnum.ESTIMATOR_LIST;
		internal const SmartListIDEnum AGENCY = SmartListIDEnum.AGENCY_LIST;
		internal const SmartListIDEnum CONTRACTOR = SmartListIDEnum.CONTRACTOR_LIST;
		internal const SmartListIDEnum INSURER = SmartListIDEnum.INSURER_LIST;
		internal const SmartListIDEnum CONTACT = SmartListIDEnum.CONTACT_LIST;

		/// <summary>
		/// Only the list kinds named here have a stored lists type. Every other id, including the
		/// company-style lists, gets LT_NONE, so callers must treat LT_NONE as "no list table"
		/// rather than as an error. The same-address and same-phone lists share storage with the
		/// plain address and phone lists.
		/// </summary>
		public static ListsType ConvertToListsType(SmartListIDEnum smartListId)
		{
			switch(smartListId)
			{
				case SmartListIDEnum.ADDRESS_LIST:
				case SmartListIDEnum.SAME_ADDRESSES_LIST:
					return ListsType.LT_CONTADDRESSPHONE;
				case SmartListIDEnum.PHONE_LIST:
				case SmartListIDEnum.SAME_PHONES_LIST:
					return ListsType.LT_CONTPHONE;
				case SmartListIDEnum.CONTGRP_LIST:
					return ListsType.LT_CONTGRP;
				case SmartListIDEnum.CONTSTATUS_LIST:
					return ListsType.LT_CONTSTATUS;
				case SmartListIDEnum.CONTSRC_LIST:
					return ListsType.LT_CONTSRC;
				case SmartListIDEnum.RELATIONSHIP_LIST:
					return ListsType.LT_CONTTOCONTREL;
				case SmartListIDEnum.IMPORTANT_DATES_LIST:
					return ListsType.LT_CONTDATES;
				default:
					return ListsType.LT_NONE;
			}
		}

		/// <summary>
		/// Display names exist only for the contact-kind lists; the photos list reuses the contact
		/// name string. Any other id yields the generic type label.
		/// </summary>
		public static string GetDisplayName(SmartListIDEnum smartListId)
		{
			switch(smartListId)
			{
				case SmartListIDEnum.PHOTOS_LIST:
					return RS.CONTACT_NAME;
				case SmartListIDEnum.COMPANY_LIST:
					return RS.CONTACT_COMPANY;
				case SmartListIDEnum.REF_LIST:
					return RS.CONTACT_REF;
				case SmartListIDEnum.CLAIMTYPE_LIST:
					return RS.CONTACT_REP;
				case SmartListIDEnum.ESTIMATOR_LIST:
					return RS.CONTACT_EST;
				case SmartListIDEnum.AGENCY_LIST:
					return RS.CONTACT_AGENCY;
				case SmartListIDEnum.CONTRACTOR_LIST:
					return RS.CONTACT_CONTRACTOR;
				case SmartListIDEnum.INSURER_LIST:
					return RS.CONTACT_INS;
				case SmartListIDEnum.CONTACT_LIST:
					return RS.CONTACT_CONTACT;
				default:
					return RS.CONTACT_TYPE;
			}
		}

		/// <summary>
		/// Only adjusters and estimators have their own list. Person and any unlisted contact type
		/// fall through to the general contact list, so new contact types land there unless a case
		/// is added.
		/// </summary>
		public static SmartListIDEnum ContactTypeToSmartListId(ContactTypeEnum type)
		{
			switch (type)
			{
				case ContactTypeEnum.CT_ADJUSTER:
					return SmartListIDEnum.CLAIMTYPE_LIST;
				case ContactTypeEnum.CT_ESTIMATOR:
					return SmartListIDEnum.ESTIMATOR_LIST;
				case ContactTypeEnum.CT_PERSON:
				default:
					return SmartListIDEnum.CONTACT_LIST;
			}
		}

		/// <summary>
		/// Routes through the list id so that contact types and list ids always yield the same
		/// adding title.
		/// </summary>
		public static string GetAddingTitle(ContactTypeEnum type)
		{
			return GetAddingTitle(ContactTypeToSmartListId(type));
		}

		/// <summary>
		/// Ids not named here get the generic "add type" title.
		/// </summary>
		public static string GetAddingTitle(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.ADDRESS_LIST:
					return RS.CONTACT_ADD_ADDRESS_TYPE;
				case SmartListIDEnum.AGENCY_LIST:
					return RS.CONTACT_ADD_AGENCY;
				case SmartListIDEnum.CLAIMTYPE_LIST:
					return RS.CONTACT_ADD_CR;
				case SmartListIDEnum.COMPANY_LIST:
					return RS.CONTACT_ADD_COMPANY;
				case SmartListIDEnum.CONTACT_LIST:
					return RS.CONTACT_ADD_CONTACT;
				case SmartListIDEnum.CONTRACTOR_LIST:
					return RS.CONTACT_ADD_CONTRACTOR;
				case SmartListIDEnum.ESTIMATOR_LIST:
					return RS.CONTACT_ADD_ESTIMATOR;
				case SmartListIDEnum.CONTGRP_LIST:
					return RS.CONTACT_ADD_GROUP;
				case SmartListIDEnum.IMPORTANT_DATES_LIST:
					return RS.CONTACT_ADD_DATA_TYPE;
				case SmartListIDEnum.INSURER_LIST:
					return RS.CONTACT_ADD_INS;
				case SmartListIDEnum.PHONE_LIST:
					return RS.CONTACT_ADD_PHONE_TYPE;
				case SmartListIDEnum.PHOTOS_LIST:
					return RS.CONTACT_ADD_PHOTO;
				case SmartListIDEnum.REF_LIST:
					return RS.CONTACT_ADD_REF;
				case SmartListIDEnum.RELATIONSHIP_LIST:
					return RS.CONTACT_ADD_REL_TYPE;
				case SmartListIDEnum.CONTSRC_LIST:
					return RS.CONTACT_ADD_SOURCE;
				case SmartListIDEnum.CONTSTATUS_LIST:
					return RS.CONTACT_ADD_STATUS;
				default:
					return RS.CONTACT_ADD_TYPE;
			}
		}

		/// <summary>
		/// Routes through the list id so that contact types and list ids always yield the same
		/// editing title.
		/// </summary>
		public static string GetEditingTitle(ContactTypeEnum type)
		{
			return GetEditingTitle(ContactTypeToSmartListId(type));
		}

		/// <summary>
		/// Ids not named here get the generic "edit type" title.
		/// </summary>
		public static string GetEditingTitle(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.ADDRESS_LIST:
					return RS.CONTACT_EDIT_ADDRESS_TYPE;
				case SmartListIDEnum.AGENCY_LIST:
					return RS.CONTACT_EDIT_AGENCY;
				case SmartListIDEnum.CLAIMTYPE_LIST:
					return RS.CONTACT_EDIT_CR;
				case SmartListIDEnum.COMPANY_LIST:
					return RS.CONTACT_EDIT_COMPANY;
				case SmartListIDEnum.CONTACT_LIST:
					return RS.CONTACT_EDIT_CONTACT;
				case SmartListIDEnum.CONTRACTOR_LIST:
					return RS.CONTACT_EDIT_CONTRACTOR;
				case SmartListIDEnum.ESTIMATOR_LIST:
					return RS.CONTACT_EDIT_ESTIMATOR;
				case SmartListIDEnum.CONTGRP_LIST:
					return RS.CONTACT_EDIT_GROUP;
				case SmartListIDEnum.IMPORTANT_DATES_LIST:
					return RS.CONTACT_EDIT_DATA_TYPE;
				case SmartListIDEnum.INSURER_LIST:
					return RS.CONTACT_EDIT_INS;
				case SmartListIDEnum.PHONE_LIST:
					return RS.CONTACT_EDIT_PH_TYPE;
				case SmartListIDEnum.PHOTOS_LIST:
					return RS.CONTACT_EDIT_PHOTO;
				case SmartListIDEnum.REF_LIST:
					return RS.CONTACT_EDIT_REF;
				case SmartListIDEnum.RELATIONSHIP_LIST:
					return RS.CONTACT_EDIT_REL_TYPE;
				case SmartListIDEnum.CONTSTATUS_LIST:
					return RS.CONTACT_EDIT_STATUS;
				case SmartListIDEnum.CONTSRC_LIST:
					return RS.CONTACT_EDIT_SOURCE;
				default:
					return RS.CONTACT_EDIT_TYPE;
			}
		}

		/// <summary>
		/// Returns the message shown for a list's predefined entries. Ids without a case of their
		/// own share the generic message.
		/// </summary>
		public static string GetPredefinedMessage(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.ADDRESS_LIST:
					return RS.CONTACT_PREDEFINED_ADDR_TYPE;
				case SmartListIDEnum.CONTACT_LIST:
					return RS.CONTACT_PREDEFINED_CONTACT_TYPE;
				case SmartListIDEnum.PHONE_LIST:
					return RS.CONTACT_PREDEFINED_PH_TYPE;
				case SmartListIDEnum.CONTGRP_LIST:
					return RS.CONTACT_PREDEFINED_GRP_TYPE;
				case SmartListIDEnum.CONTSTATUS_LIST:
					return RS.CONTACT_PREDEFINED_STATUS;
				case SmartListIDEnum.CONTSRC_LIST:
					return RS.CONTACT_PREDEFINED_SOURCE;
				case SmartListIDEnum.RELATIONSHIP_LIST:
					return RS.CONTACT_PREDEFINED_REL_TYPES;
				case SmartListIDEnum.IMPORTANT_DATES_LIST:
					return RS.CONTACT_PREDEFINED_IMPORTANT_DATES_TYPES;
				case SmartListIDEnum.PHOTOS_LIST:
					return RS.CONTACT_PREDEFINED_PHOTO;
				case SmartListIDEnum.COMPANY_LIST:
					return RS.CONTACT_PREDEFINED_COMPANY_TYPE;
				case SmartListIDEnum.REF_LIST:
					return RS.CONTACT_PREDEFINED_REL_TYPES;
				case SmartListIDEnum.CLAIMTYPE_LIST:
					return RS.CONTACT_PREDEFINED_CR;
				case SmartListIDEnum.ESTIMATOR_LIST:
					return RS.CONTACT_PREDEFINED_ESTIMATOR_TYPE;
				case SmartListIDEnum.AGENCY_LIST:
					return RS.CONTACT_PREDEFINED_AGENCY_TYPE;
				case SmartListIDEnum.CONTRACTOR_LIST:
					return RS.CONTACT_PREDEFINED_CONTRACTOR_TYPE;
				case SmartListIDEnum.INSURER_LIST:
					return RS.CONTACT_PREDEFINED_INSURER_TYPE;
				default:
					return RS.CONTACT_PREDEFINED_TYPE;
			}
		}

		/// <summary>
		/// Group, status, source, relationship and important-date entries are forced to upper case
		/// as they are typed. All other lists keep the casing the user enters.
		/// </summary>
		public static CharacterCasing GetCharacterCasing(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.CONTGRP_LIST:
				case SmartListIDEnum.CONTSTATUS_LIST:
				case SmartListIDEnum.CONTSRC_LIST:
				case SmartListIDEnum.RELATIONSHIP_LIST:
				case SmartListIDEnum.IMPORTANT_DATES_LIST:
					return CharacterCasing.UPPER;
				default:
					return CharacterCasing.DEFAULT;
			}
		}

		/// <summary>
		/// These limits cap the length of a type name typed into the list editor. Unlisted ids fall
		/// back to 30 characters. Address and phone types allow 12 characters, while the
		/// company-style lists allow 160 because they hold names rather than short type codes.
		/// </summary>
		public static int GetMaxTypeNameLength(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.ADDRESS_LIST:
				case SmartListIDEnum.SAME_ADDRESSES_LIST:
					return 12;
				case SmartListIDEnum.COMPANY_LIST:
				case SmartListIDEnum.CLAIMTYPE_LIST:
				case SmartListIDEnum.REF_LIST:
					return 160;
				case SmartListIDEnum.PHONE_LIST:
				case SmartListIDEnum.SAME_PHONES_LIST:
					return 12;
				case SmartListIDEnum.CONTGRP_LIST:
					return 32;
				case SmartListIDEnum.CONTSTATUS_LIST:
					return 20;
				case SmartListIDEnum.CONTSRC_LIST:
					return 32;
				case SmartListIDEnum.RELATIONSHIP_LIST:
					return 20;
				case SmartListIDEnum.IMPORTANT_DATES_LIST:
					return 20;
				case SmartListIDEnum.PHOTOS_LIST:
					return 20;
				case SmartListIDEnum.ESTIMATOR_LIST:
				case SmartListIDEnum.CONTRACTOR_LIST:
					return 160;
				case SmartListIDEnum.AGENCY_LIST:
					return 15;
				default:
					return 30;
			}
		}

		/// <summary>
		/// The six lists returning false use a layout of more than one row. Every other id,
		/// including any new one added to the enum, is single-row by default.
		/// </summary>
		public static bool IsSingleRow(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.SAME_ADDRESSES_LIST:
				case SmartListIDEnum.SAME_PHONES_LIST:
				case SmartListIDEnum.COMPANY_LIST:
				case SmartListIDEnum.CONTACT_LIST:
				case SmartListIDEnum.CLAIMTYPE_LIST:
				case SmartListIDEnum.REF_LIST:
					return false;
				default:
					return true;
			}
		}

		/// <summary>
		/// Every list currently uses the same unique column, whatever id is passed. The parameter
		/// lets callers keep a per-list signature.
		/// </summary>
		public static string GetUniqueColumn(SmartListIDEnum smartListId)
		{
			return "TypeName";
		}

		/// <summary>
		/// Ids not named here get the generic list title.
		/// </summary>
		public static string GetSmartListTitle(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.ADDRESS_LIST:
					return RS.CONTACT_SL_ADDRESS;
				case SmartListIDEnum.AGENCY_LIST:
					return RS.CONTACT_AGENCY_SL;
				case SmartListIDEnum.CLAIMTYPE_LIST:
					return RS.CONTACT_SL_CR;
				case SmartListIDEnum.COMPANY_LIST:
					return RS.CONTACT_SL_COMPANY;
				case SmartListIDEnum.CONTRACTOR_LIST:
					return RS.CONTACT_CONTRACTOR_SL;
				case SmartListIDEnum.CONTACT_LIST:
					return RS.CONTACT_SL_CONTACTS;
				case SmartListIDEnum.ESTIMATOR_LIST:
					return RS.CONTACT_EST_SL;
				case SmartListIDEnum.CONTGRP_LIST:
					return RS.CONTACT_SL_GROUP;
				case SmartListIDEnum.INSURER_LIST:
					return RS.CONTACT_INS_SL;
				case SmartListIDEnum.PHONE_LIST:
					return RS.CONTACT_SL_PHONE;
				case SmartListIDEnum.REF_LIST:
					return RS.CONTACT_REF_SL;
				case SmartListIDEnum.CONTSRC_LIST:
					return RS.CONTACT_SL_SOURCE;
				case SmartListIDEnum.CONTSTATUS_LIST:
					return RS.CONTACT_SL_STATUS;
				case SmartListIDEnum.SAME_ADDRESSES_LIST:
					return RS.CONTACT_SAME_ADDRESS;
				case SmartListIDEnum.SAME_PHONES_LIST:
					return RS.CONTACT_SAME_PHONE;
				case SmartListIDEnum.RELATIONSHIP_LIST:
					return RS.CONTACT_SL_REL;
				case SmartListIDEnum.IMPORTANT_DATES_LIST:
					return RS.CONTACT_SL_DATA_TYPE;
				case SmartListIDEnum.PHOTOS_LIST:
					return RS.CONTACT_SL_PHOTO;
				default:
					return RS.CONTACT_SL_TYPE;
			}
		}

		/// <summary>
		/// The returned text is a category label, not a resource string, so it is not localised.
		/// Insurer and reference lists share one label, and any id not matched here, including the
		/// plain company list, yields "Company".
		/// </summary>
		public static string GetCompanyType(SmartListIDEnum smartListId)
		{
			switch (smartListId)
			{
				case SmartListIDEnum.AGENCY_LIST:
					return "Agency";
				case SmartListIDEnum.CONTRACTOR_LIST:
					return "Contractor";
				case SmartListIDEnum.INSURER_LIST:
				case SmartListIDEnum.REF_LIST:
					return "Reference";
				default:
					return "Company";
			}
		}
	}
}
