/*
 * Wraps the CUSTOMGREETING element: coded and decoded text stored as element editor text, plus an
 * image child. Unlike the other lazily built children, the image wrapper is created without a
 * parent and then looked up among the children or appended. DestroySubElements drops it, so the
 * next access repeats that step.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public class XactInfoGreetingDoc : XactDoc
  {
    #region Constructors
    public XactInfoGreetingDoc() : base(TAG_NAME)
    {
    }

    public XactInfoGreetingDoc(XactInfoGreetingDoc peer) : base(peer)
    {
    }

    public XactInfoGreetingDoc(XactDoc parent) : base(parent, TAG_NAME)
    {
    }

    

    #endregion

    #region Attributes
    public string CodedText
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        return ReadEditorText(ATTR_CODED);
      }
      set 
      {
        WriteEditorText(ATTR_CODED, value);
      }
    }

    public string DecodedText
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        return ReadEditorText(ATTR_DECODED);
      }
      set 
      {
        WriteEditorText(ATTR_DECODED, value);
      }
    }

    ItemImageDoc _imageDoc = null;
    public ItemImageDoc ImageDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
      get
      {
        // The wrapper is created detached first; if GetFirstChildCheckTag returns false, it is
        // appended as a new child of this greeting.
        if (_imageDoc == null)
        {
          _imageDoc = new ItemImageDoc();
          if (!GetFirstChildCheckTag(_imageDoc))
            AppendChild(_imageDoc);
        }
        return _imageDoc;
      }
      set
      {
        // Goes through the getter, so the image child is looked up or appended before Assign
        // applies the value.
        ImageDoc.Assign(value);
      }
    }

    #endregion

    #region Overrides

    protected override void DestroySubElements()
    {
      _imageDoc = null;
    }

    /// <summary>
    /// The root tag of the xml doc.
    /// </summary>
    static internal readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CUSTOMGREETING");


    static internal readonly XMLTag ATTR_CODED = XMLTagStrings.GetTag("CODEDTEXT");


    static internal readonly XMLTag ATTR_DECODED = XMLTagStrings.GetTag("DECODEDTEXT");

    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }
    #endregion

  }
}
