/*
 * Holds a text in one language as an element with lang and text attributes. A container gathers
 * such entries, and each entry reports its language code as its key through GetKey. The
 * container's Add(langCode, text) wraps the pair in a new entry.
 */
using System;
using Core.Sys;

namespace Core.Data
{
  public class AltLanguageText : XactDocContained
  {
    private static readonly XMLTag TAG_ID       = XMLTagStrings.GetTag("ALT_LANG_TEXT");
    private static readonly XMLTag TEXT         = XMLTagStrings.GetTag("text");
    private static readonly XMLTag LANG_CODE    = XMLTagStrings.GetTag("lang");

    public string LangCode
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(LANG_CODE); }
      set { Write(LANG_CODE, value); }
    }

    public string Text
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(TEXT); }
      set { Write(TEXT, value); }
    }

    public AltLanguageText()
      : base(TAG_ID)
    { }

    public AltLanguageText(AltLanguageText peer)
      : base(peer)
    { }

    public AltLanguageText(string langCode, string text)
      : base(TAG_ID)
    {
      LangCode = langCode;
      Text = text;
    }

    protected override XMLTag EleTag
    {
      get { return TAG_ID; }
    }

    /// <summary>
    /// Yields the text alone, without the language code.
    /// </summary>
    public override string ToString()
    {
      return Text;
    }

    /// <summary>
    /// The language code is the key this entry reports to its container.
    /// </summary>
    public override string GetKey()
    {
      return LangCode;
    }
  }

  [SchemaElement(AsContainerInSchemaFor = "Core.Data.AltLanguageText")]
  public class AltLanguageTexts : XactDocContainer<AltLanguageText>
  {
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ALT_LANG_TEXTS");

    public AltLanguageTexts()
      : base(TAG_ID)
    { }

    public AltLanguageTexts(AltLanguageTexts peer)
      : base(peer)
    { }

    public AltLanguageTexts(XactDoc parent)
      : base(parent, TAG_ID)
    { }

    public void Assign(AltLanguageTexts peer)
    {
      base.Assign(peer);
    }

    protected override XMLTag EleTag
    {
      get { return TAG_ID; }
    }

    //this guarantees that we don't add an empty element
    public void Add(string langCode, string text)
    {
      // A null or empty langCode makes the call do nothing, and a null text is stored as an empty
      // string. For example, Add("fr", null) adds an entry whose Text is empty.
      if (!string.IsNullOrEmpty(langCode))
        Add(new AltLanguageText(langCode, text ?? string.Empty));
    }
  }
}
