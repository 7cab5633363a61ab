/*
 * Gives typed access to the LangReplControlDoc children of an XML-backed document element:
 * first/next walking, removal, indexing, and foreach through a get-first/get-next enumerator.
 */
using Core.Sys;
using Core.UI;
using System.Collections;

public class LangReplBaseControlsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<LangReplControlDoc>
{
	protected LangReplBaseControlsDoc(XMLTag tag)
		: base(tag)
	{ }

	public LangReplBaseControlsDoc(LangReplBaseControlsDoc peer)
		: base(peer)
	{ }

	public LangReplBaseControlsDoc(XactDoc parent, XMLTag tag)
		: base(parent, tag)
	{ }

	public bool GetFirst(out LangReplControlDoc doc)
	{
		var firstDoc = new LangReplControlDoc();
		// The base class fills a fresh wrapper so it points at the child; false with a null out
		// value means there are no children.
		if (base.GetFirstChild(firstDoc))
		{
			doc = firstDoc;
			return true;
		}
		doc = null;
		return false;
	}

	public bool GetNext(LangReplControlDoc doc, out LangReplControlDoc nextDoc)
	{
		var peer = new LangReplControlDoc();
		if (base.GetNextChild(doc, peer))
		{
			nextDoc = peer;
			return true;
		}
		nextDoc = null;
		return false;
	}

	public void Remove(LangReplControlDoc doc)
	{
		base.RemoveChild(doc);
	}

	public bool GetNext(ref LangReplControlDoc doc)
	{
		// Overwrites doc with its successor, or with null at the end, so a do/while loop over this
		// stops after the last child.
		return this.GetNext(doc, out doc);
	}

	public IEnumerator GetEnumerator()
	{
		return new XactDocGetFirstNextEnumerator<LangReplControlDoc>(this);
	}

	public LangReplControlDoc this[int n]
	{
		get
		{
			var doc = new LangReplControlDoc();
			if (base.GetNthChild(n, doc))
				return doc;
			return null;
		}
	}

}
