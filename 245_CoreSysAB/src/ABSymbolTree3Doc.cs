/*
 * Models a tree of expert variables stored as XML elements. The root holds plain and iterated
 * variables. Each iterated variable holds value entries, and each value entry or plain variable
 * can nest both kinds again, so the tree can go to any depth. Every node reads and writes its
 * attributes through base class helpers and exposes its children as list views over itself. Create
 * methods only construct a new unattached node and do not add it to any list.
 */
using System.Collections.Generic;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using IXpertVarDoc = Jalterel.Core.Project.ABSymbolTree3Doc.IXpertVarDoc;
using IIteratedXpertVarDoc = Jalterel.Core.Project.ABSymbolTree3Doc.IIteratedXpertVarDoc;
using IIXV_ValueDoc = Jalterel.Core.Project.ABSymbolTree3Doc.IIXV_ValueDoc;

namespace Core.Sys.AB
{
	using XactDoc = Core.Sys.XactDocs.XactDoc;
	public class ABSymbolTree3Doc : XactDoc
	{
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XPERT_VARS");

		/// <summary>
		/// A new list view over this node is built on every read instead of being cached, so
		/// callers should hold the returned list rather than re-read the property in a loop.
		/// </summary>
		public IList<IXpertVarDoc> XpertVarItems      { get { return new XactDocListWithCheckTag<IXpertVarDoc, XpertVarDoc>(this); } }
		public IXpertVarDoc        CreateXpertVarItem() { return new XpertVarDoc(); }

		public IList<IIteratedXpertVarDoc> IteratedXpertVarItems      { get { return new XactDocListWithCheckTag<IIteratedXpertVarDoc, IteratedXpertVarDoc>(this); } }
		public IIteratedXpertVarDoc        CreateIteratedXpertVarItem() { return new IteratedXpertVarDoc(); }

		public ABSymbolTree3Doc(XactDoc parent, XMLTag tagID) : base(parent, tagID) {}

		/// <summary>
		/// The element tag is whatever tag the parent passed to the constructor, so this root can
		/// sit under different names, while the nested classes use fixed tags.
		/// </summary>
		protected override XMLTag EleTag { get { return DocTag; } }

		public void Assign(ABSymbolTree3Doc peer) { AssignKeepOrigTag(peer); }
	}


	sealed class IteratedXpertVarDoc : XactDoc, IIteratedXpertVarDoc
	{
		static readonly XMLTag TAG_NAME       = XMLTagStrings.GetTag("ITERATED_XPERT_VAR");
		static readonly XMLTag ATTR_NAME      = XMLTagStrings.GetTag("name");
		static readonly XMLTag ATTR_ENUM_NAME = XMLTagStrings.GetTag("enumName");

		/// <summary>
		/// Backing cache for Items, created on the first read and then reused by later reads.
		/// </summary>
		IList<IIXV_ValueDoc> iteratedXpertVarDoc;

		public  IteratedXpertVarDoc() : base(TAG_NAME) {}

		protected override XMLTag EleTag => TAG_NAME;

		public string Name           { get { return ReadString(ATTR_NAME);    } set { Write(ATTR_NAME, value); } }
		/// <summary>
		/// The flag is kept in the enumName attribute as a bool, not as a name string.
		/// </summary>
		public bool   IsEnum         { get { return ReadBool(ATTR_ENUM_NAME); } set { Write(ATTR_ENUM_NAME, value); } }

		public IIXV_ValueDoc         CreateItem() { return new IXV_ValueDoc(); }
		/// <summary>
		/// Unlike the list properties of the other classes, this view is created once and cached in
		/// the field above.
		/// </summary>
		public IList<IIXV_ValueDoc>  Items        { get { return iteratedXpertVarDoc ?? ( iteratedXpertVarDoc = new XactDocList<IIXV_ValueDoc, IXV_ValueDoc>(this) ); } }

		/// <summary>
		/// Clearing the cache makes the next Items read build a fresh list over this node.
		/// </summary>
		protected override void DestroySubElements() { iteratedXpertVarDoc = null; }
	}


	sealed class IXV_ValueDoc : XactDoc, IIXV_ValueDoc
	{
		static readonly XMLTag TAG_ID     = XMLTagStrings.GetTag("IXV_VALUE");
		static readonly XMLTag ATTR_TYPE  = XMLTagStrings.GetTag("type");
		static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");

		public IList<IXpertVarDoc>        XpertVarItems           { get { return new XactDocListWithCheckTag<IXpertVarDoc, XpertVarDoc>(this); }  }
		public IXpertVarDoc               CreateXpertVarItem()    { return new XpertVarDoc(); }

		public IList<IIteratedXpertVarDoc> IteratedXpertVarItems { get { return new XactDocListWithCheckTag<IIteratedXpertVarDoc, IteratedXpertVarDoc>(this); }  }
		public IIteratedXpertVarDoc        CreateIteratedXpertVarItem() { return new IteratedXpertVarDoc(); }
	
		public IXV_ValueDoc() : base(TAG_ID) {}
		protected override XMLTag EleTag { get { return TAG_ID; } }

		/// <summary>
		/// The value spans two attributes, type and value, which are written together so that
		/// reading can rebuild a typed object from both.
		/// </summary>
		public object Value    { get { return ReadObject(ATTR_TYPE, ATTR_VALUE); } set {  Write(ATTR_TYPE, ATTR_VALUE, value); } }
	}


	sealed class XpertVarDoc : XactDoc, IXpertVarDoc
	{
		static readonly XMLTag TAG_ID         = XMLTagStrings.GetTag("XPERT_VAR");
		static readonly XMLTag ATTR_NAME      = XMLTagStrings.GetTag("name");
		static readonly XMLTag ATTR_ENUM_NAME = XMLTagStrings.GetTag("enumName");
		static readonly XMLTag ATTR_TYPE      = XMLTagStrings.GetTag("type");
		static readonly XMLTag ATTR_VALUE     = XMLTagStrings.GetTag("value");

		public  XpertVarDoc()            : base(TAG_ID) {}

		public IList<IXpertVarDoc>         XpertVarItems        { get { return new XactDocListWithCheckTag<IXpertVarDoc, XpertVarDoc>(this); }  }
		public IList<IIteratedXpertVarDoc> IteratedXpertVarItems { get { return new XactDocListWithCheckTag<IIteratedXpertVarDoc, IteratedXpertVarDoc>(this); }  }

		public IXpertVarDoc         CreateXpertVarItem()         { return new XpertVarDoc(); }
		public IIteratedXpertVarDoc CreateIteratedXpertVarItem() { return new IteratedXpertVarDoc(); }

		public string Name            { get { return ReadString(ATTR_NAME);    } set { Write(ATTR_NAME, value); } }
		public bool   IsEnum          { get { return ReadBool(ATTR_ENUM_NAME); } set { Write(ATTR_ENUM_NAME, value); } }
		/// <summary>
		/// Uses the same type and value attribute pair as IXV_ValueDoc, so both store values in one
		/// format.
		/// </summary>
		public object Value           { get { return ReadObject(ATTR_TYPE, ATTR_VALUE); } set { Write(ATTR_TYPE, ATTR_VALUE, value); } }

		protected override XMLTag EleTag { get { return TAG_ID; } }
	}
}
