#region

using System;
using System.Collections.Generic;
using Core.Sys;

#endregion

namespace Ixrerio.Data.SystemDoc
{
  /// <summary>
  /// Unit document for EldaVio Software.
  /// </summary>
  public class IHMainReferenceDoc2 : IHBaseDoc
  {
    #region Constructors and Initializers

    /// <summary>
    /// Initialize a newly created IHMainReferenceDoc2 instance.
    /// </summary>        
    public IHMainReferenceDoc2()
      : base(TAG_NAME)
    {
      // FindChild on the main document has no case for this description.
      Description = DESCRIPTION;
    }      

    /// <summary>
    /// Description value for this object.
    /// </summary>
    public const string DESCRIPTION = "REFERENCE2";

    /// <summary>
    /// Tagname used for XML serialization.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHREFERENCE2");

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the result type(s) of this object.
    /// </summary>
    public override IHDocTypes Type
    {
      get { return IHDocTypes.None; }
    }

    /// <summary>
    /// Gets the result type(s) of this object.
    /// </summary>
    public override IHDocTypes AttachableTypes
    {
      // Headers may nest under headers, which the recursive lookups below walk.
      get { return IHDocTypes.Header | IHDocTypes.Image; }
    }    

    #endregion

    #region Private Constants

    private const IHDocTypes ATTACHABLE_TYPES = IHDocTypes.Header | IHDocTypes.Image;

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns whether or not the given header description exists in the hierarchy
    /// </summary>
    /// <param name="headerDesc">header description</param>    
    /// <returns></returns>
    public bool HeaderDescExists(string headerDesc)
    {
      return GetHeader(headerDesc) != null;
    }

    /// <summary>
    /// Returns the IHHeaderDoc object given a header description
    /// </summary>    
    /// <param name="headerDesc">header description</param>    
    /// <returns></returns>
    public IHHeaderDoc GetHeader(string headerDesc)
    {
      return GetHeader(headerDesc, this);      
    }

    /// <summary>
    /// Returns the IHHeaderDoc object give a list of header descriptions in the hierarchy
    /// </summary>
    /// <param name="headerDesc">header description</param>    
    /// <param name="doc">where the headers reside</param>
    /// <returns></returns>
    public static IHHeaderDoc GetHeader(string headerDesc, IHBaseDoc doc)
    {
      // Only the query is upper-cased. The header descriptions are compared as stored, so a header
      // stored in lower case never matches.
      headerDesc = headerDesc.ToUpper();

      IHBaseDoc firstChild;
      IHHeaderDoc result = null;

      // This is a depth-first search that returns the first match in sibling order. Non-header
      // children are skipped along with their subtrees.
      if (doc.GetFirst(out firstChild))
      {
        do
        {
          IHHeaderDoc currentDoc = firstChild as IHHeaderDoc;
          if (currentDoc != null)
          {
            if (currentDoc.Description == headerDesc)
              result = currentDoc;
            else
              result = GetHeader(headerDesc, currentDoc);
          }
        } while (doc.GetNext(ref firstChild) && result == null);        
      }

      return result;
    }

    /// <summary>
    /// Updates the display string of the headers given a name header and a display string
    /// </summary>    
    /// <param name="headerName">Name of the header</param>    
    /// <param name="displayString">header display name</param>
    /// <param name="doc">the document</param>
    public static void UpdateDisplayStrings(string headerName, string displayString, IHBaseDoc doc)
    {
      // Every matching header in the subtree is updated, not just the first.
      headerName = headerName.ToUpper();

      IHBaseDoc firstChild;
      if (doc.GetFirst(out firstChild))
      {
        do
        {
          IHHeaderDoc currentDoc = firstChild as IHHeaderDoc;
          if (currentDoc != null)
          {
            // A matching header is not searched further, so matches nested under it keep their old
            // display string.
            if (currentDoc.Description == headerName)
              currentDoc.DisplayString = displayString.Trim();
            else
              UpdateDisplayStrings(headerName, displayString, currentDoc);
          }
        } while (doc.GetNext(ref firstChild));        
      }
    }

    /// <summary>
    /// Fix the DisplayString issues
    /// </summary>    
    /// <param name="main">main document</param>
    /// <param name="current">current object</param>
    public static void FixDisplayStrings(IHBaseDoc current, IHBaseDoc main)
    {
      IHBaseDoc firstChild;
      if (current.GetFirst(out firstChild))
      {
        do
        {          
          firstChild.Description = firstChild.Description.Trim();
          IHHeaderDoc headerDoc = firstChild as IHHeaderDoc;
          // Each header's display string is pushed to every header with the same description
          // across the whole main tree.
          if (headerDoc != null && headerDoc.DisplayString.Length > 0)
            UpdateDisplayStrings(headerDoc.Description, headerDoc.DisplayString, main);
          else
          {
            IHHotSpotDoc hotSpotDoc = firstChild as IHHotSpotDoc;
            if (hotSpotDoc != null)
              hotSpotDoc.AssociatedHeader = hotSpotDoc.AssociatedHeader.Trim();            
          }
          // Recursion covers the children of every node, not just headers.
          FixDisplayStrings(firstChild, main);          
        } while (current.GetNext(ref firstChild));
      }
    }

    /// <summary>
    /// Returns the all headers in the hieraruchy
    /// </summary>
    /// <returns>list of headers</returns>
    public List<string> GetAllHeaders()
    {
      return GetAllHeaders(this, true);
    }

    /// <summary>
    /// When traverse is false, only the direct header children of the document are returned.
    /// </summary>
    private static List<string> GetAllHeaders(IHBaseDoc doc, bool traverse)
    {
      IHBaseDoc firstChild;
      List<string> headerNames = new List<string>();

      if (doc.GetFirst(out firstChild))
      {
        do
        {
          IHHeaderDoc currentDoc = firstChild as IHHeaderDoc;
          if (currentDoc != null)
          {
            headerNames.Add(currentDoc.Description);
            if (traverse)
              headerNames.AddRange(GetAllHeaders(currentDoc, true));
          }
        } while (doc.GetNext(ref firstChild)); 
      }
      return headerNames;
    }

    /// <summary>
    /// Returns a list of the auxiliary building headers
    /// </summary>
    /// <returns>list of headers</returns>
    public List<string> GetTopLevelHeaders()
    {
      return GetAllHeaders(this, false);
    }

    /// <summary>
    /// Overloaded method to not allow null's in this nodes hierarchy
    /// </summary>        
    public new void AppendChild(IHBaseDoc child)
    {
      // A null child is dropped silently. This hides the base method only for calls through this
      // type.
      if (child == null)
        return;

      base.AppendChild(child);
    }

    #endregion
  }
}
