		/*
		 * Holds a contact's phone numbers as PHONE children, alongside an EMAIL and an ALTEMAIL
		 * sub-element. Phones are reached through GetFirstPhone, GetNextPhone and GetPhone, which
		 * wrap each child in a fresh PhoneDoc and force the free-form format on Pocket builds.
		 * AddPhone removes phones of the incoming type and puts a primary phone first. AddPhone
		 * and RemovePhone both end with CheckPrimaryPhone, which marks a sole remaining phone
		 * primary. The email sub-documents are created on first access and cached until
		 * DestroySubElements drops them, and PhoneList exposes the phones alone as an IList.
		 */
		using System;
		using System.Collections.Generic;
		using Ixrerio.Data.Res;
		using Core.Data;
		using Core.Sys;

namespace Ixrerio.Data.Contact
{
	[SchemaElementAttribute(AsContainerInSchemaFor = "Ixrerio.Data.Contact.PhoneDoc")]
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactMethodsDoc : XactDoc, Jalterel.Core.Project.Contact.IContactMethodsDoc
	{
		System.Collections.Generic.IList<Jalterel.Core.Project.Contact.IPhoneDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IPhoneDoc>.Items { get { return new PhoneList(this); } }
		Jalterel.Core.Project.Contact.IPhoneDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IPhoneDoc>.CreateItem() { return new PhoneDoc(); }
		Jalterel.Core.Project.Contact.IEmailDoc Jalterel.Core.Project.Contact.IContactMethodsDoc.Email { get { return Email; } }
		Jalterel.Core.Project.Contact.IEmailDoc Jalterel.Core.Project.Contact.IContactMethodsDoc.AltEmail { get { return AltEmail; } }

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
		/// Copies the peer's own top-level content, then its EMAIL contents, then replaces the
		/// phones. Every current phone is removed, and each peer phone is cloned with the PhoneDoc
		/// copy constructor and passed through AddPhone, so type replacement and primary placement
		/// are applied again.
		/// </summary>
		public void Assign([NotNull] ContactMethodsDoc peer)
		{
			base.AssignTopLevelOnly(peer);

			this.Email.Assign(peer.Email);

			PhoneDoc phoneDoc;
			// Removing until GetFirstPhone fails means the loop never steps through a sibling
			// chain it is changing.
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
		/// Drops the cached email wrappers, so the next Email or AltEmail access builds them again
		/// over this element.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._emailDoc = null;
			this._altEmailDoc = null;
		}

		// Phones
		public void AddPhone([NotNull] PhoneDoc phoneDoc)
		{
			// Adds a phone and removes existing phones whose type matches the new type
			// case-insensitively. If the new phone is primary, the first existing phone loses its
			// primary flag. A primary phone, or one whose type matches the first phone's type, is
			// inserted at the front; any other phone is appended. Example: with Business (primary)
			// and Home, adding a primary Cellular clears Business's flag and gives Cellular,
			// Business, Home.
			PhoneDoc curDoc;
			string	 addType = phoneDoc.Type.ToUpper();
			bool	 isPri = phoneDoc.Primary;

			// This is recorded before the removals below, because the first phone may itself be
			// removed for having the same type. Its replacement then takes the front position.
			bool firstPhoneTypeMatches = false;
			if(this.GetFirstPhone(out curDoc))
			{
				firstPhoneTypeMatches = String.Compare(curDoc.Type, addType, StringComparison.CurrentCultureIgnoreCase) == 0;
				// Only the first phone's flag is cleared, because this method inserts a primary
				// phone at the front.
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

			// Makes the phone primary when it is now the only one.
			this.CheckPrimaryPhone();
		}

		/// <summary>
		/// Removes the first phone whose type matches case-insensitively and does nothing when no
		/// phone matches.
		/// </summary>
		public void RemovePhone([NotNull] string type)
		{
			PhoneDoc phoneDoc;

			if(this.GetPhone(type, out phoneDoc))
			{
				this.RemovePhone(phoneDoc);
			}
		}

		/// <summary>
		/// Re-checks after the removal, so a single remaining phone becomes primary.
		/// </summary>
		public void RemovePhone(PhoneDoc doc)
		{
			base.RemoveChild(doc);

			this.CheckPrimaryPhone();
		}

		/// <summary>
		/// Walks the phones in document order and returns the first one whose upper-cased type
		/// equals the upper-cased argument. When the result is false, doc has been left null by the
		/// walk.
		/// </summary>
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
		/// Returns the first phone flagged primary. When phones exist but none is flagged, it marks
		/// the first phone primary as a side effect and returns it, so false means there are no
		/// phones.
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

		/// <summary>
		/// Fetches the phone at position n into a new wrapper. On Pocket builds the Format setter
		/// runs on every fetch, writing the free-form format attribute.
		/// </summary>
		public bool GetPhone(int n, out PhoneDoc doc)
		{
			PhoneDoc xDoc = new PhoneDoc();
			if(base.GetNthChildCheckTag(n, xDoc))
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

		
		/// <summary>
		/// Each call creates a new PhoneDoc wrapper, so two fetches of the same phone give
		/// different objects. This is why PhoneList.IndexOf compares Element.
		/// </summary>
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

		/// <summary>
		/// Advances doc in place. At the end doc becomes null, which is the stop condition of
		/// Copy's while loop.
		/// </summary>
		public bool GetNextPhone(ref PhoneDoc doc)
		{
			return this.GetNextPhone(doc, out doc);
		}

		/// <summary>
		/// Counts only PHONE-tagged children, so the EMAIL and ALTEMAIL elements are not included.
		/// </summary>
		public int PhoneCount
		{
            [SchemaMethod(ExcludeFromSchema = true)]
			get {return base.GetChildCountCheckTag(PhoneDoc.TAG_NAME);}
		}

		/// <summary>
		/// Acts only when exactly one phone exists. With none or with two or more phones, no flag
		/// changes.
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
            // Created over this element on first access and then cached. The setter copies the
            // given document's contents into that cached EMAIL rather than replacing the object.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
			get { return (_emailDoc ?? (_emailDoc = new EmailDoc(this))); }
			set { this.Email.Assign(value); }
		}

		/// <summary>
		/// The second email address, kept in its own ALTEMAIL element beside EMAIL.
		/// </summary>
		[NotNull]
		public EmailDoc AltEmail
		{
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get { return (_altEmailDoc ?? (_altEmailDoc = new EmailDoc(this, TAG_ALT_EMAIL))); }
		}

		// End Email

    	public ContactMethodsDoc Copy()
		{
			// Builds a copy without a parent. Each phone is copied with PhoneDoc.Copy and added
			// through AddPhone, and the EMAIL contents arrive through the Email setter.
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
		/// Collects all phones first and removes empty ones afterwards, so removals do not disturb
		/// the GetNextPhone walk. Each removal runs CheckPrimaryPhone again.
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
		EmailDoc _altEmailDoc;
		internal static readonly XMLTag TAG_ALT_EMAIL = XMLTagStrings.GetTag("ALTEMAIL");

		/// <summary>
		/// The PHONE children as the list ICollectionDoc&lt;IPhoneDoc&gt;.Items hands out; the EMAIL
		/// elements beside them are not part of it. Items added or inserted must be PhoneDocs.
		/// </summary>
		private sealed class PhoneList : IList<Jalterel.Core.Project.Contact.IPhoneDoc>
		{
			/// <summary>
			/// Only the owning document is held. Every member reads the phones afresh, so the view
			/// reflects later changes to the document.
			/// </summary>
			private readonly ContactMethodsDoc _doc;

			public PhoneList(ContactMethodsDoc doc) { _doc = doc; }

			/// <summary>
			/// Yields each phone in document order, using the two-argument GetNextPhone to step
			/// from one wrapper to the next.
			/// </summary>
			public IEnumerator<Jalterel.Core.Project.Contact.IPhoneDoc> GetEnumerator()
			{
				PhoneDoc phone;
				if (!_doc.GetFirstPhone(out phone)) yield break;
				do yield return phone; while (_doc.GetNextPhone(phone, out phone));
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

			public int Count { get { return _doc.PhoneCount; } }

			public bool IsReadOnly { get { return false; } }

			public Jalterel.Core.Project.Contact.IPhoneDoc this[int index]
			{
				// The getter throws ArgumentOutOfRangeException when GetPhone finds no phone at
				// index. The setter copies the value's contents into the existing phone instead of
				// swapping elements.
				get { PhoneDoc phone; if (!_doc.GetPhone(index, out phone)) throw new ArgumentOutOfRangeException("index"); return phone; }
				set { ((PhoneDoc)this[index]).Assign((PhoneDoc)value); }
			}

			public int IndexOf(Jalterel.Core.Project.Contact.IPhoneDoc item)
			{
				int i = 0;
				foreach (PhoneDoc phone in this)
				{
					// Wrappers are rebuilt on each enumeration, so identity is compared through
					// Element. An item that is not a PhoneDoc never matches.
					if (item is PhoneDoc && phone.Element == ((PhoneDoc)item).Element) return i;
					i++;
				}
				return -1;
			}

			public bool Contains(Jalterel.Core.Project.Contact.IPhoneDoc item) { return IndexOf(item) >= 0; }

			/// <summary>
			/// Appends directly, so unlike AddPhone no same-type phone is removed and
			/// CheckPrimaryPhone is not run.
			/// </summary>
			public void Add(Jalterel.Core.Project.Contact.IPhoneDoc item) { _doc.AppendChild((PhoneDoc)item); }

			public void Insert(int index, Jalterel.Core.Project.Contact.IPhoneDoc item)
			{
				// An index equal to Count appends; any other index inserts before the phone
				// currently at that position.
				if (index == Count) Add(item);
				else _doc.AddChildBefore((PhoneDoc)this[index], (PhoneDoc)item);
			}

			public bool Remove(Jalterel.Core.Project.Contact.IPhoneDoc item)
			{
				int index = IndexOf(item);
				if (index < 0) return false;
				RemoveAt(index);
				return true;
			}

			public void RemoveAt(int index) { _doc.RemoveChild((PhoneDoc)this[index]); }

			/// <summary>
			/// Removes the phone at index 0 until Count reaches zero.
			/// </summary>
			public void Clear() { while (Count > 0) RemoveAt(0); }

			public void CopyTo(Jalterel.Core.Project.Contact.IPhoneDoc[] array, int arrayIndex)
			{
				foreach (Jalterel.Core.Project.Contact.IPhoneDoc phone in this) array[arrayIndex++] = phone;
			}
		}
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTACTMETHODS");
	}
}
