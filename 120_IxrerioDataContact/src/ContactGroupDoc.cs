/*
 * Holds a contact's group memberships as CGROUP elements, each with a single group attribute,
 * inside a CGROUPS container. ContactGroupDoc is keyed by its group name. ContactGroupsDoc
 * converts the whole collection to and from one comma-separated string, and it builds copies by
 * copying each member. FillFromDelimitedString removes every existing child first, so it
 * overwrites the collection rather than merging into it.
 */
namespace Ixrerio.Data.Contact
{
	using System.Text;
	using Core.Sys;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactGroupDoc: XactDocContained, Jalterel.Core.Project.Contact.IContactGroupDoc
	{
		public ContactGroupDoc()
			: base(TAG_NAME)
		{
		}
	
		public ContactGroupDoc(ContactGroupDoc peer)
			: base(peer)
		{
		}

		public void Assign(ContactGroupDoc peer)
		{
		    base.Assign(peer);
		}

		/// <summary>
		/// Copies only the group attribute into a new CGROUP element created without a parent.
		/// </summary>
		public ContactGroupDoc Copy()
		{
			ContactGroupDoc newGroupDoc = new ContactGroupDoc();
			newGroupDoc.Group = this.Group;

			return newGroupDoc;
		}

		public override string GetKey()
		{
			return this.Group;
		}
		
		protected override XMLTag EleTag
		{
            [SchemaMethodAttribute(ExcludeFromSchema = true)]
			get { return TAG_NAME; }
		}

        public string Group
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
		    get {return this.ReadString(ATTR_GROUP);}
            set { this.Write(ATTR_GROUP, value); }
        }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CGROUP");
		internal static readonly XMLTag ATTR_GROUP = XMLTagStrings.GetTag("group");
	}


	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactGroupsDoc: XactDocContainer<ContactGroupDoc>, Jalterel.Core.Project.Contact.IContactGroupsDoc
	{
		System.Collections.Generic.IList<Jalterel.Core.Project.Contact.IContactGroupDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactGroupDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.Contact.IContactGroupDoc, ContactGroupDoc>(this); } }
		Jalterel.Core.Project.Contact.IContactGroupDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactGroupDoc>.CreateItem() { return new ContactGroupDoc(); }

		public ContactGroupsDoc()
			: base(TAG_NAME)
		{
		}
	
		public ContactGroupsDoc(ContactGroupsDoc peer)
			: base(peer)
		{
		}

		public ContactGroupsDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}
		
		public void Assign(ContactGroupsDoc peer)
		{
            base.Assign(peer);
		}

        /// <summary>
        /// Joins the group names in document order with commas and no spaces. A comma goes in only
        /// before the second and later names, so groups A and B give "A,B" and an empty container
        /// gives an empty string.
        /// </summary>
        public string GetDelimitedString()
        {
            StringBuilder strBuild = new StringBuilder();
            ContactGroupDoc groupDoc = new ContactGroupDoc();

            if(this.GetFirst(out groupDoc))
            {
			    do
			    {
				    if(strBuild.Length > 0)
				    {
					    strBuild.Append(",");
				    }

				    strBuild.Append(groupDoc.Group);
			    } while(this.GetNext(ref groupDoc));
    		}

            return strBuild.ToString();
        }

	    /// <summary>
	    /// Removes all children, then adds one CGROUP per comma-separated piece through Add. Pieces
	    /// are not trimmed, and an empty input still splits into one piece. So "" adds a single
	    /// group with an empty name, and "A, B" adds "A" and " B".
	    /// </summary>
	    public void FillFromDelimitedString(string groups)
		{
			this.RemoveAllChildren();
			string[] groupStrings = groups.Split(',');
			for(int i = 0; i < groupStrings.Length; i++)
			{
				ContactGroupDoc groupDoc = new ContactGroupDoc();
				groupDoc.Group = groupStrings[i];
				this.Add(groupDoc);
			}
		}

		/// <summary>
		/// Builds a new container holding a copy of each group, made by ContactGroupDoc.Copy. The
		/// loop runs until groupDoc becomes null.
		/// </summary>
		public ContactGroupsDoc Copy()
		{
			ContactGroupsDoc newDoc = new ContactGroupsDoc();

			ContactGroupDoc groupDoc = new ContactGroupDoc();
			this.GetFirst(out groupDoc);
			while(groupDoc != null)
			{
				newDoc.Add(groupDoc.Copy());
				this.GetNext(ref groupDoc);
			}

			return newDoc;
		}

		protected override XMLTag EleTag
		{
            get { return TAG_NAME; }
        }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CGROUPS");
	}
}
