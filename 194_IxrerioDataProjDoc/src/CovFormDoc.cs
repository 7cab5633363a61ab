using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Represents a cov/claim form in Jalterel
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CovFormDoc : XactDocContained, ICovFormDoc
    {
        /// <summary>
        /// Initializes a new instance of the CovFormDoc class.
        /// </summary>
        public CovFormDoc()
          : base(TAG_NAME)
        {
        }

        /// <summary>
        ///extend Xact-Doc copy ctor
        /// </summary>
        public CovFormDoc([NotNull] CovFormDoc peer)
          : base(peer)
        {
        }


        /// <summary>
        /// Gets or sets the edition date (string)
        /// </summary>
        public string EditionDate
        {
            // The edition date is kept as text under the "editionDate" attribute. Nothing here
            // parses or checks its format, so any string round-trips unchanged.
            [SchemaMethod(SchemaType = SchemaType.Attribute,
               TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
               RequiresReview = true)]
            get { return ReadString(ATTR_DATE); }
            set { Write(ATTR_DATE, value); }
        }

        /// <summary>
        /// Gets or sets the name (string)
        /// </summary>
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
               TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required,
               RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            // The name is stored as the "name" attribute of the FORM element. Renaming the tag
            // would stop existing documents from reading back their form names.
            set { Write(ATTR_NAME, value); }
        }

        /// <summary>
        /// Gets the tag name
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// EleTag returns this same tag, so the element name used at construction and the one
        /// reported for serialization cannot drift apart.
        /// </summary>
        internal static readonly XMLTag TAG_NAME
          = XMLTagStrings.GetTag("FORM");

        internal static readonly XMLTag ATTR_NAME
          = XMLTagStrings.GetTag("name");

        internal static readonly XMLTag ATTR_DATE
          = XMLTagStrings.GetTag("editionDate");

    }
}
