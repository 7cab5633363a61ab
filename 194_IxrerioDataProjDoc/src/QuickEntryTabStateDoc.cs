/*
 * Wraps a QuickEntryTabState element that has one child, a SmartListsDoc. That child is created on
 * first access with this document as parent and cached until DestroySubElements clears it; its
 * setter copies content into the cached wrapper through Assign. The class also publishes integer
 * IDs for smart lists.
 */
using System ;
using Core.Data;
using Core.Sys ;
using Ixrerio.Data.Contact ;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Data.ProjDoc
{

  [ClassCertified( NoMonetaryCalculations = true )]
  public class QuickEntryTabStateDoc : XactDoc
  {
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("QuickEntryTabState");

    //The Smart Lists
    public const int QE_LIST_ALL_REG_ID = 10;
    public const int QE_LIST_ALL_CUS_ID = 11;
    public const int QE_LIST_LAB_REG_ID = 12;
    public const int QE_LIST_LAB_CUS_ID = 13;
    public const int QE_LIST_MAT_REG_ID = 14;
    public const int QE_LIST_MAT_CUS_ID = 15;
    public const int QE_LIST_EQU_REG_ID = 16;
    public const int QE_LIST_EQU_CUS_ID = 17;
    public const int QE_LIST_OTHER_REG_ID = 18;
    public const int QE_LIST_OTHER_CUS_ID = 19;
    public const int QE_LIST_SKT_REG_ID = 20;
    public const int QE_LIST_SKT_CUS_ID = 21;
    public const int QE_LIST_SUM_REG_ID = 22;
    /// <summary>
    /// The last two IDs, 23 and 24, carry an LM_ prefix instead of QE_. The values run
    /// consecutively from 10, so a new ID must not reuse any number from 10 to 24.
    /// </summary>
    public const int LM_LIST_SUM_CUS_ID = 23;
    public const int LM_LIST_SUM_REG_ID = 24;

    public QuickEntryTabStateDoc() : base( TAG_NAME )
    {}

    public QuickEntryTabStateDoc( QuickEntryTabStateDoc peer ) : base( peer )
    {}

    public QuickEntryTabStateDoc( XactDoc parent ) : base( parent, TAG_NAME )
    {}

    #region Methods

    public void Assign( QuickEntryTabStateDoc peer )
    {
      base.Assign( peer );
    }

    #endregion Methods

    #region StandardInfrastructure

    protected override XMLTag EleTag { get { return TAG_NAME; } }

    protected override void DestroySubElements()
    {
      _smartlistsDoc = null ;
    }
    #endregion StandardInfrastructure

    #region Elements

    /// <summary>
    /// The getter creates the SmartListsDoc under this document on first use; the setter reads the
    /// property first so the wrapper exists, then copies value into it.
    /// </summary>
    public SmartListsDoc SmartListsDoc
    {
      [SchemaMethodAttribute(
        SchemaType = SchemaType.Element,
        Recurrance = Recurrance.One,
        RequiresReview = true )]
      get
      {
        if (_smartlistsDoc == null)
          _smartlistsDoc = new SmartListsDoc(this);
        return _smartlistsDoc;
      }
      set
      {
        SmartListsDoc.Assign( value );
      }
    }

    private SmartListsDoc _smartlistsDoc;

    #endregion Elements
  }
} // Ixrerio.Data.ProjDoc
