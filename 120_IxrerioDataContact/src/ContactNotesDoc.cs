/*
 * Keeps a contact's free-text notes inside a CNOTES element, stored as editor text under
 * QUICKNOTES.
 */
namespace Ixrerio.Data.Contact
{
	using Ixrerio.Data.Res;
	using Core.Data;
	using Core.Sys;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactNotesDoc : XactDoc, Jalterel.Core.Project.Contact.IContactNotesDoc
	{
        public ContactNotesDoc()
			: base(TAG_NAME)
		{
		}

		public ContactNotesDoc(ContactNotesDoc peer)
			: base(peer)
		{
		}

		public ContactNotesDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public void Assign(ContactNotesDoc peer)
		{			
			base.Assign(peer);
		}

		public ContactNotesDoc Copy()
		{
			ContactNotesDoc newDoc = new ContactNotesDoc();
			// Only Notes is carried over, into a new CNOTES element created without a parent.
			newDoc.Notes = this.Notes;

			return newDoc;
		}

        protected override XMLTag EleTag
		{
            get { return TAG_NAME; }
        }

        public string Notes
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
		    get {return this.ReadEditorText(ATTR_NOTES);}
            // Goes through ReadEditorText and WriteEditorText rather than the plain string
            // attribute calls used elsewhere.
            set { this.WriteEditorText(ATTR_NOTES, value); }
        }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CNOTES");
		internal static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("QUICKNOTES");
	}
}
