/*
 * Groups a project's components into four division children (contractor labor, materials,
 * equipment and homeowner labor). Each child is created on first access with this element as its
 * parent and then cached in a field. Callers pick a division by a one-letter code, which
 * GetCompDivDoc maps to one child, and the add, find and lookup helpers all go through that
 * mapping. IDs are drawn from one number space across all four divisions, and DestroySubElements
 * drops the cached children so they are rebuilt on next use.
 */
using System.Collections.Generic;

using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// The ComponentsDoc class contains the list of components that are to be treated as materials and a list of
	/// components that are to be treated as equipment.  Note that a component in this list should not have any
	/// extended entries.  The components in this list are meant to be subentries in a component extended element.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ComponentsDoc : XactDoc
	{
		private static readonly XMLTag	TAG_NAME = XMLTagStrings.GetTag("COMPONENTS");

		public ComponentsDoc() : base(TAG_NAME) { }

		public ComponentsDoc([NotNull] ComponentsDoc	peer)
			: base(peer) {}

		public ComponentsDoc([NotNull] XactDoc	parent)
			: base(parent, TAG_NAME) {}

		private MatComponentsDoc		_matComponents;
		private EquComponentsDoc		_equComponents;
		private ContractorLabComponentsDoc _contractorLabComponents;
		private HomeownerLabComponentsDoc _homeownerLabComponents;


		/// <summary>  Defines the XML element tag name for this element</summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		[NotNull]
		public MatComponentsDoc		MatComponents
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get{ return _matComponents ?? (_matComponents=new MatComponentsDoc(this)); }
			// Setting copies the peer into the existing child through Assign rather than storing
			// the passed object; the getter first creates the child if needed.
			set{ MatComponents.Assign(value); }
		}

		[NotNull]
		public EquComponentsDoc		EquComponents
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get{ return _equComponents ?? (_equComponents=new EquComponentsDoc(this)); }
			set{ EquComponents.Assign(value); }
		}

		[NotNull]
		public ContractorLabComponentsDoc	ContractorLabComponents
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get{ return _contractorLabComponents ?? (_contractorLabComponents=new ContractorLabComponentsDoc(this)); }
			set{ ContractorLabComponents.Assign(value); }
		}

		[NotNull]
		public HomeownerLabComponentsDoc	HomeownerLabComponents
		{
			[SchemaMethod(SchemaType=SchemaType.Element , Recurrance=Recurrance.One, RequiresReview=true)]
			get{ return _homeownerLabComponents ?? (_homeownerLabComponents=new HomeownerLabComponentsDoc(this)); }
			set{ HomeownerLabComponents.Assign(value); }
		}

		public int				NextAvailID
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				// Returns one more than the largest HighestID among the four divisions: for
				// highest IDs L=3, M=7, E=0 and H=5 the result is 8. Reading this builds any
				// division not yet created.
				int maxID = ContractorLabComponents.HighestID;
				int hID;

				hID = MatComponents.HighestID;
				if (hID > maxID)
					maxID = hID;

				hID = EquComponents.HighestID;
				if (hID > maxID)
					maxID = hID;

				hID = HomeownerLabComponents.HighestID;
				if (hID > maxID)
					maxID = hID;

				return maxID + 1;
			}
		}

		public void Assign([NotNull] ComponentsDoc peer)
		{
			base.Assign(peer);
		}

		protected override void DestroySubElements()
		{
			// Clearing the caches makes the next property read build a new child wrapper instead
			// of reusing one tied to the old sub-elements.
			_matComponents = null;
			_equComponents = null;
			_contractorLabComponents = null;
			_homeownerLabComponents = null;
		}

		public ComponentDivDoc GetCompDivDoc(string div)
		{
			// Codes match exactly and case-sensitively. Any other string yields null, which the
			// callers below treat as not found or as a no-op.
			switch(div)
			{
				case "L": return ContractorLabComponents;
				case "M": return MatComponents;
				case "E": return EquComponents;
				case "H": return HomeownerLabComponents;
			}
			return null;
		}

		public bool				Get(int id, out ComponentDoc component)
		{
			// The numeric ID becomes a document ID by prefixing ComponentDoc.IDPrefix. The out
			// parameter always receives a new ComponentDoc even when the lookup fails, so callers
			// must check the return value.
			return
				GetDocFromID(ComponentDoc.IDPrefix + id, component = new ComponentDoc());
		}

		public bool				GetFirstFromDivAndCode(string div, string code, out ComponentDoc component)
		{
			ComponentDivDoc compDiv = GetCompDivDoc(div);
			if (compDiv != null)
				return
					compDiv.GetFirstFromCode(code, out component);

			component = null;
			return false;
		}

		public bool				Find(string div, [NotNull] ComponentDoc component, out int id, bool compareBSC)
		{
			id = 0;
			ComponentDivDoc compDiv = GetCompDivDoc(div);

			return
				compDiv != null
					&& compDiv.Find(component, out id, compareBSC);
		}

		public bool				Find([NotNull] ComponentDoc component, out int id)
		{
			// Divisions are tried in the order L, M, E, H and the first hit wins, always with
			// compareBSC false.
			return
				Find("L", component, out id, false)
				||
				Find("M", component, out id, false)
				||
				Find("E", component, out id, false)
				||
				Find("H", component, out id, false);
		}


		public bool AtLeastOneExistsForType(string div)
		{
			ComponentDivDoc compDiv = GetCompDivDoc(div);

			return
				compDiv != null && compDiv.HasChildren();
		}

		public void Add(string div, [NotNull] ComponentDoc	doc)
		{
			ComponentDivDoc compDiv = GetCompDivDoc(div);
			// An unknown division code drops the document silently.
			if (compDiv != null)
				compDiv.Add(doc);
		}

		public bool				Remove(int id)
		{
			ComponentDoc compDoc;
			if (Get(id, out compDoc))
			{
				ComponentDivDoc	compDiv;
				// True is returned once the ID is found, even if no ComponentDivDoc parent is
				// located and nothing is removed.
				if (compDoc.GetParent(out compDiv))
					compDiv.Remove(compDoc);

				return true;
			}

			return false;
		}

		public void RemoveAll()
		{
			ContractorLabComponents.RemoveAll();
			MatComponents.RemoveAll();
			EquComponents.RemoveAll();
			HomeownerLabComponents.RemoveAll();
		}
	}
}
