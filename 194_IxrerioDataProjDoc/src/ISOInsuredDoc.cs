using System;

using Core.Interface;
using Core.Sys;
using Core.Interface.ITables;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// ISO data storage.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ISOInsuredDoc : ISOInsurerDoc
    {
        #region Data Members

        /// <summary>
        /// Insured entries use their own element tag but keep the insurer's name, address and
        /// contact layout through inheritance.
        /// </summary>
        internal static readonly XMLTag INSURED_TAG_NAME = XMLTagStrings.GetTag("INSURED");
        /// <summary>
        /// The tax ID and date-of-birth tags are declared here, but this class exposes no
        /// properties for them.
        /// </summary>
        internal static readonly XMLTag ATTR_GENDER = XMLTagStrings.GetTag("gender");
        internal static readonly XMLTag ATTR_TAX_ID = XMLTagStrings.GetTag("taxID");
        internal static readonly XMLTag ATTR_DATE_OF_BIRTH = XMLTagStrings.GetTag("dateOfBirth");
        internal static readonly XMLTag ATTR_OCCUPATION = XMLTagStrings.GetTag("occupation");

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the object when the Doc is not a child of another Doc.
        /// </summary>
        public ISOInsuredDoc()
            : base(INSURED_TAG_NAME)
        {
        }

        /// <summary>
        /// Constructs the object to be equivalent to the given Document.
        /// </summary>
        /// <param name="peer">Document to mimic.</param>
        public ISOInsuredDoc(ISOInsuredDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Constructs the object when there is a parent Doc
        /// </summary>
        /// <param name="parent">Parent Doc</param>
        public ISOInsuredDoc(XactDoc parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Make this object as equal to the given as possible with only the
        /// knowledge that both are based from XactDoc.
        /// </summary>
        /// <param name="peer">Document to mimic.</param>
        public void Assign(ISOInsuredDoc peer)
        {
            // Always throw assign up the hierarchy.
            base.Assign(peer);
        }

        #endregion

        #region Overriden Methods

        #endregion

        #region Properties

        /// <summary>
        /// Gender.
        /// </summary>
        public string Gender
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Stored as free text; no set of allowed values is checked here.
                return ReadString(ATTR_GENDER);
            }
            set
            {
                Write(ATTR_GENDER, value);
            }
        }

        /// <summary>
        /// Occupation.
        /// </summary>
        public string Occupation
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_OCCUPATION);
            }
            set
            {
                Write(ATTR_OCCUPATION, value);
            }
        }
        
        #endregion
    }
}
