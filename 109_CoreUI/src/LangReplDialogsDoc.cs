/*
 * Holds DIALOG children under a DIALOGS element. Add replaces any dialog of the same name and
 * inserts the new one before the first whose name sorts after it, so a list built only through Add
 * stays sorted. Lookup, removal, indexing and enumeration walk the children through GetFirst and
 * GetNext.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using System.Collections;

public class LangReplDialogsDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<LangReplDialogDoc>
{
	private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DIALOGS");
 
	public LangReplDialogsDoc()
		: base(TAG_ID)
	{ }

	public LangReplDialogsDoc(LangReplDialogsDoc peer)
		: base(peer)
	{ }

	public LangReplDialogsDoc(XactDoc parent)
		: base(parent, TAG_ID)
	{ }

	public void Assign(LangReplDialogsDoc peer)
	{
		base.Assign(peer);
	}

	public void Add(LangReplDialogDoc dialogDoc)
	{
		var name = dialogDoc.Name;
		//first remove the dialog with the same name
		this.Remove(name);

		//now get the list of dailogs
		LangReplDialogDoc nextDialogDoc;
		// Walks from the first child; for example, with "Alpha" and "Delta" present, adding
		// "Charlie" passes "Alpha" and is inserted before "Delta".
		if (this.GetFirst(out nextDialogDoc))
		{
			do
			{
				// String.Compare is culture-sensitive, while Get matches names with ordinal ==, so
				// ordering and lookup use different comparisons.
				var diff = String.Compare(nextDialogDoc.Name, name);
				if (diff > 0)
				{
					//if the next dialog name is > name then we insert
					this.AddChildBefore(nextDialogDoc, dialogDoc);
					return;
				}
			}
			while (this.GetNext(ref nextDialogDoc));
		}
		//appened at the end of the list
		this.AppendChild(dialogDoc);
	}

	public void Remove(string name)
	{
		LangReplDialogDoc dialogDoc;
		// Only the first dialog with that name is removed; an unknown name does nothing.
		if (this.Get(name, out dialogDoc))
		{
			this.Remove(dialogDoc);
		}
	}

	public void Remove(LangReplDialogDoc doc)
	{
		this.RemoveChild(doc);
	}

	public bool Get(string name, out LangReplDialogDoc doc)
	{
		if (this.GetFirst(out doc))
		{
			do
			{
				var thisName = doc.Name;
				if (thisName == name)
					return true;
			} while (this.GetNext(ref doc));
		}
		return false;
	}

	public bool GetFirst(out LangReplDialogDoc doc)
	{
		var firstDoc = new LangReplDialogDoc();
		if (base.GetFirstChild(firstDoc))
		{
			doc = firstDoc;
			return true;
		}
		doc = null;
		return false;
	}

	public bool GetNext(LangReplDialogDoc doc, out LangReplDialogDoc nextDoc)
	{
		var peer = new LangReplDialogDoc();
		if (base.GetNextChild(doc, peer))
		{
			nextDoc = peer;
			return true;
		}
		nextDoc = null;
		return false;
	}

	public bool GetNext(ref LangReplDialogDoc doc)
	{
		// Replaces doc with its successor, or with null after the last child, which ends the
		// do/while loops above.
		return this.GetNext(doc, out doc);
	}

	protected override XMLTag EleTag
	{
		get { return TAG_ID; }
	}

	public int Count { get { return base.GetChildCount(); } }

	public IEnumerator GetEnumerator()
	{
		return new XactDocGetFirstNextEnumerator<LangReplDialogDoc>(this);
	}

	//From  VelroFenDocGetFirst interface
	public LangReplDialogDoc this[int n]
	{
		get
		{
			var doc = new LangReplDialogDoc();
			if (base.GetNthChild(n, doc))
				return doc;
			return null;
		}
	}
}
