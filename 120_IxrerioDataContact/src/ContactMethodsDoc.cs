		using System;
		using System.Collections.Generic;
		using Ixrerio.Data.Res;
		using Core.Data;
		using Core.Sys;

namespace Ixrerio.Data.Contact
{
	[SchemaElementAttribute(AsContainerInSchemaFor = "Ixrerio.Data.Contact.PhoneDoc")]
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactMethodsDoc : XactDoc
	{
		public ContactMethodsDoc()
			: base(TAG_NAME)
		{
		}
	
		public ContactMethodsDoc([NotNull] ContactMethodsDoc peer)
			: base(peer)
		{
		}

		public ContactMethodsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Email is copied by value, then every phone is removed and each peer phone is re-added
		/// through AddPhone, so type uniqueness and the primary rule are reapplied rather than
		/// copied verbatim.
		/// </summary>
		public void Assign([NotNull] ContactMethodsDoc peer)
		{
			base.AssignTopLevelOnly(peer);

			this.Email.Assign(peer.Email);

			PhoneDoc phoneDoc;
			while(this.GetFirstPhone(out phoneDoc))
			{
				this.RemovePhone(phoneDoc);
			}

			if(peer.GetFirstPhone(out phoneDoc))
			{
				do
				{
					PhoneDoc copyPhoneDoc = new PhoneDoc(phoneDoc);
					this.AddPhone(copyPhoneDoc);
				}
				while(peer.GetNextPhone(ref phoneDoc));
			}
		}

		/// <summary>
		/// Drops the cached EmailDoc so the next Email read wraps the current element instead of a
		/// destroyed one.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._emailDoc = null;
		}

		// Phones
		public void AddPhone([NotNull] PhoneDoc phoneDoc)
		{
			PhoneDoc curDoc;
			string	 addType = phoneDoc.Type.ToUpper();
			bool	 isPri = phoneDoc.Primary;

			bool firstPhoneTypeMatches = false;
			if(this.GetFirstPhone(out curDoc))
			{
				firstPhoneTypeMatches = String.Compare(curDoc.Type, addType, StringComparison.CurrentCultureIgnoreCase) == 0;
				// Only the first phone is demoted, which relies on the primary phone always being
				// kept at the front.
				if(isPri && curDoc.Primary)
				{
					curDoc.Primary = false;
				}

				do
				{
					string curType = curDoc.Type.ToUpper();
					if(curType == addType)
					{
						base.RemoveChild(curDoc);
					}
				}
				while(this.GetNextPhone(ref curDoc));
			}

			if(phoneDoc.Primary || firstPhoneTypeMatches)
			{
				if(this.GetFirstPhone(out curDoc))
				{
					base.AddChildBefore(curDoc, phoneDoc);
				}
				else
				{
					base.AppendChild(phoneDoc);
				}
			}
			else
			{
				base.AppendChild(phoneDoc);
			}

			// A lone phone is forced primary, so adding to an empty list always yields a primary
			// phone.
			this.CheckPrimaryPhone();
		}

		public void RemovePhone([NotNull] string type)
		{
			PhoneDoc phoneDoc;

			if(this.GetPhone(type, out phoneDoc))
			{
				this.RemovePhone(phoneDoc);
			}
		}

		public void RemovePhone(PhoneDoc doc)
		{
			base.RemoveChild(doc);

			this.CheckPrimaryPhone();
		}

		public bool GetPhone([NotNull] string type, out PhoneDoc doc)
		{
	        string cmpType = type.ToUpper();
			if(this.GetFirstPhone(out doc))
			{
				do
				{
                    string curType = doc.Type.ToUpper();
					if(curType == cmpType)
					{
						return true;
					}
				}
				while(this.GetNextPhone(ref doc));
			}

			return false;
		}

		/// <summary>
		/// When no phone is flagged primary the first phone is promoted, so this getter writes to
		/// the document; it returns false only when there are no phones.
		/// </summary>
		public bool GetPrimaryPhone(out PhoneDoc doc)
		{
			if(this.GetFirstPhone(out doc))
			{
		        do
				{
					if(doc.Primary)
					{
						return true;
					}
		        }
				while(GetNextPhone(ref doc));
			}

			// Handle Bad Data without primary
			if(this.GetFirstPhone(out doc) && !doc.Primary)
			{
				doc.Primary = true;
				return true;
			}

			return false;
		}

		public bool GetPhone(int n, out PhoneDoc doc)
		{
			PhoneDoc xDoc = new PhoneDoc();
			if(base.GetNthChildCheckTag(n, xDoc))
			{
				// Pocket builds always expose phones in plain format, overriding whatever format
				// is stored.
				if(BuildType.Product == BuildProductEnum.Pocket)
				{
					xDoc.Format = PhoneFormats.FreeForm;
				}

				doc = xDoc;
				return true;
			}

			doc = null;
			return false;
		}

		
		public bool GetFirstPhone(out PhoneDoc doc)
		{
			PhoneDoc xDoc = new PhoneDoc();
			if(base.GetFirstChildCheckTag(xDoc))
			{

				if(BuildType.Product == BuildProductEnum.Pocket)
				{
					xDoc.Format = PhoneFormats.FreeForm;
				}

				doc = xDoc;
				return true;

			}

			doc = null;
			return false;
		}

		public bool GetNextPhone([NotNull] PhoneDoc doc, out PhoneDoc nextDoc)
		{
			PhoneDoc xDoc = new PhoneDoc();
			if(base.GetNextChildCheckTag(doc, xDoc))
			{

				if(BuildType.Product == BuildProductEnum.Pocket)
				{
					xDoc.Format = PhoneFormats.FreeForm;
				}

				nextDoc = xDoc;
				return true;
			}

			nextDoc = null;
			return false;
		}

		public bool GetNextPhone(ref PhoneDoc doc)
		{
			return this.GetNextPhone(doc, out doc);
		}

		public int PhoneCount
		{
            [SchemaMethod(ExcludeFromSchema = true)]
			get {return base.GetChildCountCheckTag(PhoneDoc.TAG_NAME);}
		}

		/// <summary>
		/// Only acts when exactly one phone exists; with two or more, the absence of a primary is
		/// left for GetPrimaryPhone to handle.
		/// </summary>
		public void CheckPrimaryPhone()
		{
			if(this.PhoneCount == 1)
			{
				PhoneDoc phoneDoc;
				this.GetFirstPhone(out phoneDoc);

				if(!phoneDoc.Primary)
				{
					phoneDoc.Primary = true;
				}
			}
		}

		// End Phones

		// Email
		[NotNull]

		public EmailDoc Email
		{
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
			get { return (_emailDoc ?? (_emailDoc = new EmailDoc(this))); }
			set { this.Email.Assign(value); }
		}

		// End Email

    	public ContactMethodsDoc Copy()
		{
			ContactMethodsDoc newDoc = new ContactMethodsDoc();
			
			PhoneDoc phoneDoc;
			this.GetFirstPhone(out phoneDoc);
			while(phoneDoc != null)
			{
				newDoc.AddPhone(phoneDoc.Copy());
				this.GetNextPhone(ref phoneDoc);
			}

			newDoc.Email = this.Email.Copy();

			return newDoc;
		}

		/// <summary>
		/// Phones are collected first so the list is not walked while RemovePhone alters it.
		/// </summary>
		public void RemoveEmptyPhones()
		{
			if(this.GetFirstPhone(out PhoneDoc phoneDoc))
			{
				List<PhoneDoc> removeDocs = new List<PhoneDoc>();

				do
				{
					removeDocs.Add(phoneDoc);
				}
				while(this.GetNextPhone(ref phoneDoc));

				foreach(PhoneDoc removeDoc in removeDocs)
				{
					if(removeDoc.IsPhoneEmpty())
					{
						this.RemovePhone(removeDoc);
					}
				}
			}
		}

        protected override XMLTag EleTag
		{
            get { return TAG_NAME; }
        }

		EmailDoc _emailDoc;
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTACTMETHODS");
	}
}
