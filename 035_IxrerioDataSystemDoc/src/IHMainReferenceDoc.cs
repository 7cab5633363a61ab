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
  public class IHMainReferenceDoc : IHBaseDoc
  {
    #region Constructors and Initializers

    /// <summary>
    /// Initialize a newly created IHMainReferenceDoc instance.
    /// </summary>    
    public IHMainReferenceDoc()
      : base(TAG_NAME)
    {
      // This description is the path segment FindChild matches.
      Description = DESCRIPTION;
    }

    /// <summary>
    /// Description value for this object.
    /// </summary>
    public const string DESCRIPTION = "REFERENCE";

    /// <summary>
    /// Tagname used for XML serialization.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IHREFERENCE");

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
      // Only images are attached under this document.
      get { return IHDocTypes.Image; }
    }

    #endregion

    #region Private Constants

    private const IHDocTypes ATTACHABLE_TYPES = IHDocTypes.Image;

    #endregion
  }
}
