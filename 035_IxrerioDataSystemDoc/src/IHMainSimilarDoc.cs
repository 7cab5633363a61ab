#region

using System;

using Core.Sys;

#endregion

namespace Ixrerio.Data.SystemDoc
{
  /// <summary>
  /// Unit document for EldaVio Software.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations = true)]
  public class IHMainSimilarDoc : IHBaseDoc
  {
    #region Constructors and Initializers

    /// <summary>
    /// Initialize a newly created IHMainSimilarDoc instance.
    /// </summary>    
    public IHMainSimilarDoc()
      : base(TAG_NAME)
    {
      // This description is the path segment FindChild matches.
      Description = DESCRIPTION;
    }

    /// <summary>
    /// Description value for this object.
    /// </summary>
    public const string DESCRIPTION = "SIMILAR";

    /// <summary>
    /// Tagname used for XML serialization.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHSIMILAR");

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
      // Only item groups are attached here, which FindSimilarGroup relies on when it casts every
      // child.
      get { return IHDocTypes.ItemGroup; }
    }    

    #endregion

    #region Private Constants

    private const IHDocTypes ATTACHABLE_TYPES = IHDocTypes.ItemGroup;

    #endregion

    #region Public Methods

    /// <summary>
    /// Exposes the find object
    /// </summary>    
    /// <param name="subItem">collection</param>
    /// <returns></returns>
    public IHBaseDoc FindSimilarGroup(string subItem)
    {      
      IHBaseDoc group;

      if (GetFirst(out group))
      {
        do
        {
          // A child of any other type makes this cast throw.
          IHItemGroupDoc temp = (IHItemGroupDoc) group;
					// The first group holding the item wins. A null result means no group holds
					// it.
					if(temp.ContainsItem(subItem))
						return group;
        } while (GetNext(ref group));
      }
        
      return null;
    }

    #endregion
  }
}
