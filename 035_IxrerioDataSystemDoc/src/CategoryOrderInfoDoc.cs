/*
 * Declares an XML-backed container of category order entries, each reading a string id and an
 * integer sort value from its element's attributes and keyed by that id.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using XMLTag = Core.Sys.XMLTag;
using XMLTagStrings = Core.Sys.XMLTagStrings;

namespace Ixrerio.Data.SystemDoc
{
  public class CategoriesOrderInfoDoc : XactDocContainer<CategoryOrderInfoDoc>
  {
    public CategoriesOrderInfoDoc() : base( TAG_NAME )
    {
    }
    
    /// <summary>
    /// The container's element tag is resolved once and shared by every instance.
    /// </summary>
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "CATEGORIES_ORDER_DOC" );
  }

  public class CategoryOrderInfoDoc : XactDocContained
  {
    public CategoryOrderInfoDoc() : base( TAG_NAME )
    {
    }
    
    public string Id
    {
      get { return( ReadString( ATTR_ID ) ) ; }
    }

    public int SortValue
    {
      get { return( ReadInt( ATTR_SORT_VALUE ) ) ; }
    }
    
    /// <summary>
    /// The key is the id attribute's value, so two entries with the same id share a key.
    /// </summary>
    public override string GetKey()
    {
      return( Id ) ;
    }

    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "CATEGORY_ORDER_DOC " ) ;
    private static readonly XMLTag ATTR_SORT_VALUE = XMLTagStrings.GetTag( "sortValue" ) ;
    private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag( "id" ) ;
  }
}
