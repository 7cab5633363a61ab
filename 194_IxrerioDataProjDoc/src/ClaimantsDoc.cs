using Core.Sys;

using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// This is the container class for the &lt;CLAIMANTS&gt; XML element and is a 
    /// child of the client.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations=true)]
    [SchemaElement(SchemaNameOverride = TYPE_NAME)]
    public partial class ClaimantsDoc : XactDocContainer<ContactDoc>
    {
        /// <summary>
        /// The same string is used for the schema name and the XML tag, so they stay in step.
        /// </summary>
        private const string TYPE_NAME = "CLAIMANTS";

        // tags
        private static readonly XMLTag ATTR_CLAIMANTS = XMLTagStrings.GetTag( TYPE_NAME );

        #region Constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public ClaimantsDoc()
            : base( ATTR_CLAIMANTS )
        {
        }

        /// <summary>
        /// constructor that takes a parent which should be a
        /// </summary>
        /// <param name="parent">client doc</param>
        public ClaimantsDoc( [NotNull] ClientDoc parent )
            : base( parent, ATTR_CLAIMANTS )
        {
        }

        #endregion
    }

}
