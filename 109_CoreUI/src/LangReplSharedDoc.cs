/*
 * Base for named language-replacement entries, exposing name, original text and translated text as
 * attributes of the element. A stored text equal to the marker SAME_AS_ENGLISH stands for "use the
 * original": Text then returns Orig, while TextReal returns the stored marker.
 */
using System;
using Core.Sys;

public class LangReplSharedDoc : XactDoc
{
	internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
	internal static readonly XMLTag ATTR_ORIG = XMLTagStrings.GetTag("orig");
	internal static readonly XMLTag ATTR_TEXT = XMLTagStrings.GetTag("text");

	public LangReplSharedDoc(XMLTag tagID)
		: base(tagID)
	{ }

	public LangReplSharedDoc([NotNullAttribute] LangReplSharedDoc peer)
		: base(peer)
	{ }

	public LangReplSharedDoc([NotNullAttribute] XactDoc parent, XMLTag tagID)
		: base(parent, tagID)
	{ }

	[NotNullAttribute]
	public String Name { get { return base.ReadString(ATTR_NAME); } set { base.Write(ATTR_NAME, value); } }

	[NotNullAttribute]
	public String Orig { get { return base.ReadString(ATTR_ORIG); } set { base.Write(ATTR_ORIG, value); } }

	[NotNullAttribute]
	public String Text { get { string text = this.TextReal; if (text == "SAME_AS_ENGLISH") return Orig; return text; } set { base.Write(ATTR_TEXT, value); } }

	[NotNullAttribute]
	public String TextReal
	{
		get
		{
			return base.ReadString(ATTR_TEXT);
		}
	}

	public bool IsTextSameAsEnglish
	{
		get { return this.TextReal == "SAME_AS_ENGLISH"; }
	}

	//This is to allow users to say that the translated text is the same as sample text
	public void SetTextSameAsEnglish()
	{
		this.Text = "SAME_AS_ENGLISH";
	}

	internal XMLTag[] GetAttributes()
	{
		return base.GetAttributes();
	}

}
