/*
 * Represents one node of a HIERARCHY tree: each node carries code and data attributes and may hold
 * child nodes with the same tag. Walking the children uses wrapper objects supplied by the caller,
 * which GetFirst and GetNext fill in place, so callers pass in a ProjectHierarchyDoc to be reused
 * instead of receiving a new one. GetFromCode and Remove(string) are built on this walk.
 */
namespace Ixrerio.Data.ProjDoc {
	using Core.Sys ;

	[ClassCertified (NoMonetaryCalculations=true)]
	public class ProjectHierarchyDoc: XactDoc {
		public ProjectHierarchyDoc ()
			: base(TAG_NAME)
		{
		}

		public ProjectHierarchyDoc (ProjectHierarchyDoc peer)
			: base(peer)
		{
		}

		public ProjectHierarchyDoc (XactDoc parent)
				: base (parent, TAG_NAME)
		{
		}

		public string Code
		{
			get	{ return ReadString(ATTR_CODE) ; }
			set	{ Write(ATTR_CODE,value) ; }
		}

		public string Data
		{
			get	{ return ReadString(ATTR_DATA) ; }
			set	{ Write(ATTR_DATA,value) ; }
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME ; }
		}

		public void Add (ProjectHierarchyDoc appendBeforeDoc, ProjectHierarchyDoc doc)
		{
			if (appendBeforeDoc == null) {
				AppendChild (doc) ;
			} else {
				AddChildBefore (appendBeforeDoc, doc) ;
			}
		}

		public void Assign (ProjectHierarchyDoc peer)
		{
			base.Assign (peer) ;
		}

		public int GetCount ()
		{
			return GetChildCountCheckTag (TAG_NAME) ;
		}

		public bool GetFirst (ProjectHierarchyDoc doc)
		{
			return GetFirstChildCheckTag (doc) ;
		}

		public bool GetFromCode (string code,
							ProjectHierarchyDoc doc)
		{
			if (GetFirst(doc))
			{
				// The same object is passed to GetNext as both current and next, so the wrapper
				// advances in place; the first child with an equal code wins.
				do
				{
					if (doc.Code == code)
					{
						return true ;
					}
				}
				while (GetNext (doc, doc)) ;

				// On a miss the wrapper is reset before false is returned; with no children at all
				// it is left as GetFirst left it.
				doc.ResetDoc() ;
			}

			return false ;
		}

		public bool GetGroupParent (ProjectHierarchyDoc parent)
		{
			// Succeeds only when a parent exists and is itself a HIERARCHY element; a parent with
			// any other tag yields false.
			if (GetParent (parent) == false)
			{
				return false ;
			} 
			else if (parent.EleTag != TAG_NAME)
			{
				return false ;
			}
			return true ;
		}

		public bool GetNext	(ProjectHierarchyDoc doc, ProjectHierarchyDoc nextDoc)
		{
			return GetNextChildCheckTag (doc, nextDoc) ;
		}

		public void Remove (string code)
		{
			ProjectHierarchyDoc	doc	= new ProjectHierarchyDoc () ;

			if (GetFromCode (code, doc))
			{
				Remove (doc) ;
			}
		}

		public void Remove (ProjectHierarchyDoc doc)
		{
			RemoveChild (doc, null) ;
		}

		public void RemoveAll ()
		{
			RemoveAllChildren () ;
		}

		// Private Data

		internal static readonly XMLTag		ATTR_CODE			= XMLTagStrings.GetTag ("code") ;
		internal static readonly XMLTag		ATTR_DATA			= XMLTagStrings.GetTag ("data") ;
		internal static readonly XMLTag		TAG_NAME			= XMLTagStrings.GetTag ("HIERARCHY") ;
   }
}
