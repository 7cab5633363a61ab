using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Base for macro documents; each subclass reports its kind through MacroType.
    /// </summary>
    public abstract class MacroObjectDoc : XactDoc
    {
		//! Construct a document with a new doc element.
		protected MacroObjectDoc(XMLTag tag)
			: base(tag)
		{
		}

		//! Construct a document automatically inserted into the parent
		protected MacroObjectDoc(XactDoc parent, XMLTag tag)
			: base(parent, tag)
		{
		}

		//! Creating a copy of other doc.
		protected MacroObjectDoc(MacroObjectDoc peer)
			: base(peer)
		{
		}

	    public abstract MacroObjectType MacroType {
		    get;
	    }
    }
}
