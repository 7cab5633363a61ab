/*
 * Holds the values of a roof-request note dialog and builds the address and contact it sends.
 * LoadAddressAndContact fills Address, ContactName, ContactMethods and ClaimNumber from an
 * estimate, choosing the contact by which features are available. The XML properties then
 * serialize fresh documents built from those values, and callers set the remaining properties
 * directly.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
	public class RoofRequestNoteModel : IModel
	{
		#region * Properties *
		
		public IXm8State Xm8State
		{
			get;
			set;
		}
		
		public string Title
		{
			get;
			set;
		}
		
		public string Note
		{
			get;
			set;
		}
		
		public string NoteLabel
		{
			get;
			set;
		}
		
		public string SubHeader
		{
			get;
			set;
		}
		
		public List<MsrProviderDoc> Providers
		{
			get;
			set;
		}
		
		public MsrProviderDoc SelectedProvider
		{
			get;
			set;
		}
		
		public bool UseAlternate
		{
			get;
			set;
		}
		
		public bool AlternateAvailable
		{
			get;
			set;
		}
		
		public bool DialogResult
		{
			get;
			set;
		}
		
		public bool IsProperty
		{
			get;
			set;
		}
		
		public AddressDoc Address
		{
			get;
			set;
		}
		
		public ContactMethodsDoc ContactMethods
		{
			get;
			set;
		}
		
		public string ContactName
		{
			get;
			set;
		}
		
		public bool MultiProj
		{
			get;
			set;
		}
		
		public string ClaimNumber
		{
			get;
			set;
		}
		
		#endregion
		
		#region * Constructors *
		
		public RoofRequestNoteModel([NotNull] IXm8State state)
		{
			// DialogResult starts false and UseAlternate true until the caller changes them.
			Xm8State = state;
			DialogResult = false;
			UseAlternate = true;
		}
		
		#endregion
			
		#region * LoadAddress *
		public void LoadAddressAndContact(bool multiProj, EstData estData)
		{
			
			MultiProj = multiProj;
			
			// Address is replaced by a new document on every call, so a multi-project note or a
			// missing Property address leaves it empty instead of keeping an older address.
			Address = new AddressDoc();
			
			AddressDoc projAddress;
			if (!multiProj && estData.Client.Addresses.Get("Property", out projAddress))
			{
				Address.Assign(projAddress);
			}
			
			var contactMethods = new ContactMethodsDoc();
			string contactName = "";
			ContactDoc contactDoc = null;

			// The claim-contact feature takes precedence over the estimating one; with neither
			// available, the contact name and contact methods stay empty.
			if (Xm8State.IsAvailable(AvailableEnum.RoofRequestClaimContacts))
			{
				contactDoc = estData.Contacts.ClaimRep;
			}
			else if (Xm8State.IsAvailable(AvailableEnum.RoofRequestEstimatingContacts))
			{
				contactDoc = estData.Contacts.Estimator;
			}
			
			// For multiple projects ClaimNumber is not touched and keeps any earlier value.
			if (!multiProj)
			{
				if (Xm8State.IsAvailable(AvailableEnum.ClaimNumberMultipleAndOrFormat))
				{
					ClaimNumber = estData.Adm.CoverageLossInfo.Claim;
				}
				else
				{
					ClaimNumber = estData.Adm.FileNumber;
				}
			}
			
			if (contactDoc != null)
			{
				contactName = contactDoc.Name;
				contactMethods.Assign(contactDoc.ContactMethods);
			}
			
			ContactMethods = contactMethods;
			ContactName = contactName;
		}
		
		#endregion
		
		#region * AddressXML *
		
		public string ContactXML
		{
			get
			{
				string asXML = null;
				
				// The is var pattern always matches, so the null check alone decides; null contact
				// methods or a failed save both yield null.
				if (GetContactDoc() is var contactDoc 
				 && contactDoc != null)
				{
					if (!((XactDoc)contactDoc).SaveToString(out asXML, false))
					{
						return null;
					}
				}
				
				return asXML;
			}
		}
			
		/// <summary>
		/// Builds a new document assigned from the model's contact methods and name, and returns
		/// null when ContactMethods is null.
		/// </summary>
		public ContactDoc GetContactDoc()
		{
			if (ContactMethods != null)
			{
				var newContactDoc = new ContactDoc();
				
				newContactDoc.ContactMethods.Assign(ContactMethods);
				newContactDoc.Name = ContactName;
				return newContactDoc;
			}
			
			return null;
		}
		
		public string AddressXML
		{
			get
			{
				string asXML = null;
				
				if (Address != null)
				{
					// Serializes a separate copy of Address; the result is null when Address is
					// null or saving fails.
					var addr = new AddressDoc();
					
					addr.Assign(Address);
					
					if (!addr.SaveToString(out asXML, false))
					{
						asXML = null;
					}
				}
				
				return asXML;
			}
		}
		
		#endregion
	}
}
