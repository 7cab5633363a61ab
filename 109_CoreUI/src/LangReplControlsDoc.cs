/*
 * Holds control entries under a CONTROLS element, keyed by name, with lookup by name and an add
 * that replaces an existing entry in place.
 */
using System;
using Core.Sys;
using Core.UI;

public class LangReplControlsDoc : LangReplBaseControlsDoc
{
	internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CONTROLS");
 
	public LangReplControlsDoc()
		: base(TAG_ID)
	{ }

	public LangReplControlsDoc(LangReplControlsDoc peer)
		: base(peer)
	{ }

	public LangReplControlsDoc(XactDoc parent)
		: base(parent, TAG_ID)
	{ }

	public void Assign(LangReplControlsDoc peer)
	{
		base.Assign(peer);
	}

	public void Add(LangReplControlDoc controlDoc)
	{
		// An unnamed control gets the current child count as a two-digit name; with 7 children,
		// for example, it becomes "07".
		if (controlDoc.Name.Length == 0)
		{
			controlDoc.Name = CreateNameFromIndex(this.Count);
		}
		LangReplControlDoc nextControlDoc;
		var name = controlDoc.Name;
		if (this.GetFirst(out nextControlDoc))
		{
			do
			{
				var diff = String.Compare(nextControlDoc.Name, name);
				if (diff == 0)
				{
					// When the same name is found, the new control takes the old one's position
					// and the old one is removed; otherwise the new control is appended at the
					// end.
					this.AddChildBefore(nextControlDoc, controlDoc);
					//because it sorts by name only but in dialogs locater is processed we can do below anyway. 
					this.Remove(nextControlDoc);
					return;
				}
			}
			while (this.GetNext(ref nextControlDoc));
		}
		this.AppendChild(controlDoc);
	}

	public static String CreateNameFromIndex(int index)
	{
		// Pads to at least two digits: 3 gives "03", and 123 gives "123".
		return String.Format("{0:00}", index);
	}

	public void Remove(String name)
	{
		LangReplControlDoc doc;
		if (this.Get(name, out doc))
		{
			this.Remove(doc);
		}
	}

	public bool Get(String name, out LangReplControlDoc doc)
	{
		if (this.GetFirst(out doc))
		{
			do
			{
				var thisName = doc.Name;
				// Uses ordinal string equality; only the first match is returned, and on a miss
				// doc ends as null.
				if (thisName == name)
					return true;
			} while (this.GetNext(ref doc));
		}
		return false;
	}

	protected override XMLTag EleTag
	{
		get { return TAG_ID; }
	}

	public int Count { get { return base.GetChildCount(); } }

}
