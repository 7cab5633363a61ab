using System;
using Ixrerio.Data.Contact;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
/// <summary>
/// Class represents a chunk of xml data for the "insurance client" tag.
/// </summary>
[ClassCertified(NoMonetaryCalculations = true)]
public class ClientInfoDoc : CompanyDoc, Jalterel.Core.Project.ClaimDoc.IClientInfoDoc
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ClientInfoDoc" /> class.
    /// <see cref="F:INSURANCE_CLIENT" />
    /// </summary>
    public ClientInfoDoc()
        : base(TAG_NAME2)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ClientInfoDoc" /> class with a peer element.  The passed element must be
    /// of same type as this class.
    /// </summary>
    public ClientInfoDoc(ClientInfoDoc peer)
        : base(peer)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ClientInfoDoc" /> class with a parent element.
    /// </summary>
    /// <param name="parent">The parent XactDoc.</param>
    public ClientInfoDoc(XactDoc parent)
        : base(TAG_NAME2,parent)
    {
    }

    /// <summary>
    /// Gets or sets ClientDesc.
    /// </summary>
    public string ClientDesc
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
        get { return ReadString(ATTR_INSURANCE_CLIENT_DESC); }
        set { Write(ATTR_INSURANCE_CLIENT_DESC, value); }
    }

    /// <summary>
    /// This is named TAG_NAME2 so that it does not collide with the tag inherited from CompanyDoc.
    /// The constructors pass it to CompanyDoc, so this element is INSURANCE_CLIENT rather than the
    /// base company tag.
    /// </summary>
    internal static readonly XMLTag TAG_NAME2 = XMLTagStrings.GetTag("INSURANCE_CLIENT");
    /// <summary>
    /// This attribute sits on the INSURANCE_CLIENT element next to the company fields it inherits.
    /// </summary>
    internal static readonly XMLTag ATTR_INSURANCE_CLIENT_DESC = XMLTagStrings.GetTag("clientdesc");
}

}
