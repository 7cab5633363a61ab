/*
 * Reads and writes contact entries held in a contacts document. The key holder writers copy access
 * details from the admin info into the key holder contact, but only while that entry is still
 * unfilled. CreateContact and GetContactFromContactsDoc turn an AdminContactType into the matching
 * contact slot. CheckContactDocAlreadySet uses them to build a blank contact of the same type and
 * compare it with the stored one.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using System.Text.RegularExpressions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.Contact;

namespace Ixrerio.Busi
{
	public static class ContactUtils
	{
		public static void WriteKeyHolderContactIfNeeded(AdminInfoDoc adminInfo, ContactsDoc contacts)
		{
			// A null argument skips the write. A key holder element with at most one attribute and
			// no child elements counts as unfilled; anything more is left untouched.
			if (adminInfo == null || contacts == null || (contacts.KeyHolder.Element.GetAttributeCount() > 1 || contacts.KeyHolder.Element.GetChildEleCount() > 0))
				return;

			WriteKeyHolderContact(adminInfo.AccessName, adminInfo.AccessPhone, adminInfo.AccessPhoneExt, contacts.KeyHolder);
		}

		public static void WriteKeyHolderContact(string accessName, string accessPhone, string accessPhoneExt, ContactDoc keyHolder)
		{
			if (keyHolder == null)
				return;

			keyHolder.Name = accessName;
			PhoneDoc primaryPhone;
			// An existing primary phone is reused, so repeated writes update it instead of adding
			// more phones.
			if (!keyHolder.ContactMethods.GetPrimaryPhone(out primaryPhone))
			{
				primaryPhone = new PhoneDoc();
				keyHolder.ContactMethods.AddPhone(primaryPhone);
			}

			primaryPhone.Type = "Business";
			primaryPhone.Primary = true;
			// Every non-digit is stripped, so "(555) 123-4567" is stored as "5551234567". A null
			// accessPhone makes Regex.Replace throw ArgumentNullException.
			primaryPhone.SetPhoneUnformatted(Regex.Replace(accessPhone, @"[^\d]", ""));
			primaryPhone.Extension = accessPhoneExt;
		}

		public static ContactBaseDoc CreateContact(AdminContactType type)
		{
			// None has no slot in ContactsDoc, so it gets a standalone ContactDoc. Any other type
			// takes its slot from a fresh ContactsDoc, which carries that slot's tag and type.
			if (type == AdminContactType.None)
				return new ContactDoc();
			else
				return GetContactFromContactsDoc(type, new ContactsDoc());
		}

		public static ContactBaseDoc GetContactFromContactsDoc(AdminContactType type, ContactsDoc contactsDoc)
		{
			switch (type)
			{
				case AdminContactType.ClaimRep:
					return contactsDoc.ClaimRep;

				case AdminContactType.Reference:
					return contactsDoc.Reference;

				case AdminContactType.Agent:
					return contactsDoc.Agency;

				case AdminContactType.Contractor:
					return contactsDoc.Contractor;

				case AdminContactType.Estimator:
					return contactsDoc.Estimator;

				case AdminContactType.Claimant:
					return contactsDoc.Claimant;

				case AdminContactType.KeyHolder:
					return contactsDoc.KeyHolder;

				case AdminContactType.DeskAdjuster:
					return contactsDoc.DeskAdjuster;

				case AdminContactType.IADeskAdjuster:
					return contactsDoc.IADeskAdjuster;
			}
			// Reached for None or any type without a case. Note that Agent reads the Agency slot.
			throw new System.ArgumentOutOfRangeException("Type");
		}

		private static bool ContainsChildElementContact(ContactsDoc contacts, XMLTag childTag, string childType)
		{
			return XactDoc.FindXMLChildElement(contacts.Element, childTag, childType) != null;
		}

		public static bool CheckContactDocAlreadySet(ContactsDoc contacts, AdminContactType type, bool xactNet = false)
		{
			var emptyContactBaseDoc = CreateContact(type);

			// Returns false when the contacts document has no child element with the slot's tag
			// and type.
			if (type == AdminContactType.None || !ContainsChildElementContact(contacts, emptyContactBaseDoc.DocTag, emptyContactBaseDoc.Type))
				return false;

			Element emptyContactElement;
			Element currentContactElement;

			// Both branches load the stored contact into a fresh doc of the same kind and set a
			// blank one beside it, so the two elements differ only by the stored content.
			var emptyCompanyDoc = emptyContactBaseDoc as CompanyDoc;
			if (emptyCompanyDoc != null)
			{
				emptyCompanyDoc.Assign(CreateContact(type) as CompanyDoc);
				var currentCompanyDoc = CreateContact(type) as CompanyDoc;
				currentCompanyDoc.Assign(GetContactFromContactsDoc(type, contacts) as CompanyDoc);
				emptyContactElement = currentCompanyDoc.Element;
				currentContactElement = emptyCompanyDoc.Element;
			}
			else
			{
				var emptyContactDoc = emptyContactBaseDoc as ContactDoc;
				if (emptyContactDoc != null)
				{
					emptyContactDoc.Assign(CreateContact(type) as ContactDoc);
					var currentContactDoc = CreateContact(type) as ContactDoc;
					currentContactDoc.Assign(GetContactFromContactsDoc(type, contacts) as ContactDoc);
					emptyContactElement = currentContactDoc.Element;
					currentContactElement = emptyContactDoc.Element;
				}
				else
				{
					throw new System.InvalidCastException($"Cannot cast {emptyContactBaseDoc.GetType()} to a {typeof(CompanyDoc)} or {typeof(ContactDoc)}");
				}
			}

			// With xactNet set, empty-valued attributes are stripped from the element that holds
			// the stored contact before the comparison.
			if (xactNet)
				RemoveEmptyAttributes(emptyContactElement);

			// True means the stored contact differs, by Element.Equals, from a blank contact of
			// the same type.
			return !emptyContactElement.Equals(currentContactElement);
		}

		private static void RemoveEmptyAttributes(Element element)
		{
			if (element == null)
				return;

			if (element.GetAttributeCount() > 0)
			{
				AttributeList attributeList = element.GetAttributes();
				foreach (AttributePair attributePair in attributeList)
				{
					if (string.IsNullOrEmpty(attributePair.Value))
						element.RemoveAttribute(attributePair.Tag);
				}
			}

			// Walks children through FirstChild and NextSib and recurses depth-first, so empty
			// attributes are removed at every level.
			for (var child = element.FirstChild; child != null; child = child.NextSib)
			{
				RemoveEmptyAttributes(child);
			}
		}
	}
}
