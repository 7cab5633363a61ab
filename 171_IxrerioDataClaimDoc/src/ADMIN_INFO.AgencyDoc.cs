using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
/// <summary>
/// Class represents a chunk of xml data for the AGENCY tag.
/// </summary>
[ClassCertified(NoMonetaryCalculations = true)]
public class AgencyDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IAgencyDoc
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AgencyDoc" /> class.
    /// <see cref="F:AGENCY" />
    /// </summary>
    public AgencyDoc()
        : base(TAG_NAME)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AgencyDoc" /> class with a peer element.  The passed element must be
    /// of same type as this class.
    /// </summary>
    public AgencyDoc([NotNull] AgencyDoc peer)
        : base(peer)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AgencyDoc" /> class with a parent element.
    /// </summary>
    /// <param name="parent">The parent XactDoc.</param>
    public AgencyDoc([NotNull] XactDoc parent)
        : base(parent, TAG_NAME)
    {
    }


    /// <summary>
    /// Gets or sets CSZ.
    /// </summary>
    public string CSZ
    {
        // The attribute holds the city, state and zip as a single string, stored under the csz
        // attribute.
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_CSZ); }
        set { Write(ATTR_CSZ, value); }
    }

    /// <summary>
    /// Gets or sets Name.
    /// </summary>
    public string Name
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_NAME); }
        set { Write(ATTR_NAME, value); }
    }

    /// <summary>
    /// Gets or sets Street.
    /// </summary>
    public string Street
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_STREET); }
        set { Write(ATTR_STREET, value); }
    }

    /// <summary>
	/// Tag name for object.
	/// </summary>
	internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("AGENCY");
	
	internal static readonly XMLTag ATTR_CSZ = XMLTagStrings.GetTag("csz");
	
	internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
	
	internal static readonly XMLTag ATTR_STREET = XMLTagStrings.GetTag("street");
	
    /// <summary>
    /// The wrapper always binds to the AGENCY element.
    /// </summary>
    protected override XMLTag EleTag
    {
        get { return TAG_NAME; }
    }
}

}
