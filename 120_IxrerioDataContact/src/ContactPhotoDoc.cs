	/*
	 * Stores contact photos as CPHOTO elements inside a CPHOTOS container. Each photo has a name,
	 * image bytes kept under an external-file tag, and a primary flag. Photos are keyed by Name:
	 * ContactPhotosDoc.Add calls Remove with that name and puts the new photo first among the
	 * children. A collection copy takes two steps, because ContactPhotoDoc.Copy carries only the
	 * image and primary flag and ContactPhotosDoc.Copy then restores each name before adding the
	 * copy.
	 */
	using System;
	using System.Collections.Generic;
	using Core.Data;
	using Core.Sys;
	using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	[ClassCertified(NoMonetaryCalculations = true)]
    public class ContactPhotoDoc : XactDocContained, Jalterel.Core.Project.Contact.IContactPhotoDoc
    {
        public ContactPhotoDoc()
			: base(TAG_NAME)
		{
		}
	
		public ContactPhotoDoc(ContactPhotoDoc peer)
			: base(peer)
		{
		}

		public void Assign(ContactPhotoDoc peer)
		{
            base.Assign(peer);
        }

        /// <summary>
        /// Copies Image and Primary but not Name. ContactPhotosDoc.Copy sets the name on the result
        /// afterwards.
        /// </summary>
        public ContactPhotoDoc Copy()
		{
			ContactPhotoDoc newDoc;
			ContactPhotoDoc newPhotoDoc = new ContactPhotoDoc();
			newPhotoDoc.Image = this.Image;
			newPhotoDoc.Primary = this.Primary;
			newDoc = newPhotoDoc;
			return newDoc;
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

        /// <summary>
        /// The key is Name, the same value ContactPhotosDoc.Add passes to Remove.
        /// </summary>
        public override string GetKey()
        {
		    return this.Name;
        }
		

        public string Name
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
		    get {return this.ReadString(ATTR_NAME);}
            set { this.Write(ATTR_NAME, value); }
        }

        public byte[] Image
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
		    get 
			{
				// null is the default handed to ReadByteArray for a missing image.
				return this.ReadByteArray(ATTR_IMAGE, null);
			}
            // Writes through WriteGraphic under a tag obtained with GetExternalFileTag, while the
            // getter reads the same tag back with ReadByteArray.
            set { this.WriteGraphic(ATTR_IMAGE, value); }
        }

        public bool Primary
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
		    get {return this.ReadBool(ATTR_PRIMARY);}
            set { this.Write(ATTR_PRIMARY, value); }
        }



		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CPHOTO");
		internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_IMAGE = XMLTagStrings.GetExternalFileTag("image");    
		internal static readonly XMLTag ATTR_PRIMARY = XMLTagStrings.GetTag("primary");    
		
		public const int MaxPhotoNameLength = 32;
    }
	
	[ClassCertified(NoMonetaryCalculations = true)]
    public class ContactPhotosDoc : XactDocContainer<ContactPhotoDoc>, Jalterel.Core.Project.Contact.IContactPhotosDoc
    {
        System.Collections.Generic.IList<Jalterel.Core.Project.Contact.IContactPhotoDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactPhotoDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.Contact.IContactPhotoDoc, ContactPhotoDoc>(this); } }
        Jalterel.Core.Project.Contact.IContactPhotoDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactPhotoDoc>.CreateItem() { return new ContactPhotoDoc(); }

        public ContactPhotosDoc()
			: base(TAG_NAME)
		{
		}
	
		public ContactPhotosDoc(ContactPhotosDoc peer)
			: base(peer)
		{
		}

		public ContactPhotosDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public void Assign(ContactPhotosDoc peer)
		{
            base.Assign(peer);
        }


        /// <summary>
        /// Calls Remove with the photo's Name, then inserts the photo before the current first
        /// child, or appends it when there is none. The photo added last therefore comes first.
        /// </summary>
        public void Add(ContactPhotoDoc photoDoc)
		{
			base.Remove(photoDoc.Name);

			ContactPhotoDoc remPhotoDoc = new ContactPhotoDoc();
			if(base.GetFirstChild(remPhotoDoc))
			{
				base.AddChildBefore(remPhotoDoc, photoDoc);
			}
			else
			{
		    	base.AppendChild(photoDoc);
			}
		}

    	public ContactPhotosDoc Copy()
		{
			ContactPhotosDoc newDoc = new ContactPhotosDoc();

			ContactPhotoDoc photoDoc = new ContactPhotoDoc();
			for(base.GetFirst(out photoDoc); photoDoc != null; base.GetNext(ref photoDoc))
			{
				// Name is set before Add because Add passes it to Remove and ContactPhotoDoc.Copy
				// leaves it unset.
				ContactPhotoDoc copyDoc = photoDoc.Copy();
				copyDoc.Name = photoDoc.Name;
				newDoc.Add(copyDoc);
			}

			return newDoc;
		}

        protected override XMLTag EleTag
		{
            get { return TAG_NAME; }
        }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CPHOTOS");
    }
}
