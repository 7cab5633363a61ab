/*
 * Represents the PRELIM_DAMAGE_ASSESSMENT element: a fico attribute and up to three
 * insured-location children, told apart by ID "1", "2" and "3". The locations are reached through
 * a cached XactDocMultiple whose delegates forward to this doc's child methods. Each Insured
 * property looks up its ID and appends a new location with that ID when none is found. GetCopy
 * builds a detached copy through an extension method.
 */
using System;
using Core.Sys;
using Core.Sys.XactDocs;
using Core.Sys.Certs;
using Core.Sys.ScaledXML;
using Core.Sys.NoRes;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc
{
  [ClassCertified(NoMonetaryCalculations = true)]
  public class PrelimDamageAssessmentDoc : XactDoc, IPrelimDamageAssessmentDoc
  {
    #region Members

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PRELIM_DAMAGE_ASSESSMENT");
    
    internal static readonly XMLTag ATTR_FICO = XMLTagStrings.GetTag("fico");

    /// <summary>
    /// Cached location view; cleared by DestroySubElements and rebuilt on the next read of
    /// InsuredLocations.
    /// </summary>
    private XactDocMultiple<PrelimDmgAssessmentLocationDoc> _insuredLocations;

    #endregion Members

    #region Constructors

    public PrelimDamageAssessmentDoc() : base(TAG_NAME) {}
    public PrelimDamageAssessmentDoc(PrelimDamageAssessmentDoc peer) : base(peer) {}
    public PrelimDamageAssessmentDoc(XactDoc parent) : base(parent, TAG_NAME) {}

    #endregion Constructors

    protected override void DestroySubElements()
    {
      _insuredLocations = null;
    }

    public IPrelimDamageAssessmentDoc GetCopy()
    {
      // The copy starts as a new parentless doc and receives this doc's content via
      // PrelimDamageAssessmentDocExtensionsc.CopyTo.
      var prelimDmgAssmntDoc = new PrelimDamageAssessmentDoc();
      PrelimDamageAssessmentDocExtensionsc.CopyTo(this, prelimDmgAssmntDoc);
      return prelimDmgAssmntDoc;
    }

    private bool Remove(XactDoc doc)
    {
      // Wrapped to return bool so it can serve as the remove delegate of the view; it always
      // returns true.
      RemoveChild(doc, null);
      return true;
    }

    private XactDocMultiple<PrelimDmgAssessmentLocationDoc> InsuredLocations
    {
      get
      {
        return _insuredLocations ?? (_insuredLocations = new XactDocMultiple<PrelimDmgAssessmentLocationDoc>(
        (n, tag) => GetNthChildCheckTag(n, tag), doc => Remove(doc), tag => GetFirstChildCheckTag(tag),
        (doc, tag) => GetNextChildCheckTag(doc, tag), (doc, before) => AddChildBefore(doc, before),
        doc => AppendChild(doc)));
      }
    }

    public PrelimDmgAssessmentLocationDoc Insured1st
    {
      get
      {
        PrelimDmgAssessmentLocationDoc result;
        // Reading Insured1st on a doc with no location of ID "1" appends one, so even a read
        // changes the document; a second read then finds that location.
        if (InsuredLocations.GetDoc("1", out result)) return result;
        result = new PrelimDmgAssessmentLocationDoc {ID = "1"};
        InsuredLocations.Add(result);
        return result;
      }
    }

    public PrelimDmgAssessmentLocationDoc Insured2nd
    {
      get
      {
        PrelimDmgAssessmentLocationDoc result;
        // This uses the same find-or-create rule with ID "2"; adding it does not require a
        // location with ID "1" to exist.
        if (InsuredLocations.GetDoc("2", out result)) return result;
        result = new PrelimDmgAssessmentLocationDoc {ID = "2"};
        InsuredLocations.Add(result);
        return result;
      }
    }

    public PrelimDmgAssessmentLocationDoc Insured3rd
    {
      get
      {
        PrelimDmgAssessmentLocationDoc result;
        if (InsuredLocations.GetDoc("3", out result)) return result;
        result = new PrelimDmgAssessmentLocationDoc {ID = "3"};
        InsuredLocations.Add(result);
        return result;
      }
    }

    /* FICONumber */
    public string FICONumber
    {
      [SchemaMethod(SchemaType = SchemaType.DATA, TypeOfData = TypeOfData.STRING, Use = SchemaUsage.OPTIONAL, RequiresReview = true)]
      get { return ReadString (ATTR_FICO); }
      set { Write (ATTR_FICO, value); }
    }
    
    protected override XMLTag EleTag { get { return TAG_NAME; } }

    /// <summary>
    /// The interface members return the same children, so reading through
    /// IPrelimDamageAssessmentDoc can also create them.
    /// </summary>
    IPrelimDmgAssessmentLocationDoc IPrelimDamageAssessmentDoc.Insured1st
    {
      get { return Insured1st; }
    }

    IPrelimDmgAssessmentLocationDoc IPrelimDamageAssessmentDoc.Insured2nd
    {
      get { return Insured2nd; }
    }

    IPrelimDmgAssessmentLocationDoc IPrelimDamageAssessmentDoc.Insured3rd
    {
      get { return Insured3rd; }
    }

  }
}
