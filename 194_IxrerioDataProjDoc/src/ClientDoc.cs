using Core.Sys;

using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// This is the container class for the &lt;Client&gt; XML element and is a 
    /// child of the contacts.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations=true)]
    [SchemaElement(SchemaNameOverride = TYPE_NAME)]
    public class ClientDoc : ContactDoc
    {
        /// <summary>
        /// Also used as the base element name so the written element is always named Client,
        /// whatever constructor ran.
        /// </summary>
        private const string TYPE_NAME = "Client";

        private static readonly XMLTag ATTR_MORT_HOLDER = XMLTagStrings.GetTag("mortgageHolder");
        private static readonly XMLTag ATTR_MORT_LOAN_NUM = XMLTagStrings.GetTag("mortgageLoanNum");

        // Client is a fixed ID in our app (to work along with usefull defaults in IC).
        private const string CLIENT_FIXED_ID = "1";

        /// <summary>
        /// Default Contructor to create an instance of a ClientDoc.
        /// </summary>
        public ClientDoc()
            : base( TYPE_NAME )
        {
            // Every construction path stamps the fixed ID, so a client never keeps an ID copied
            // from another contact.
            WriteFixedID();
        }

        /// <summary>
        /// constructor from a of a client doc given a peer object.
        /// </summary>
        /// <param name="peer">other clientdoc to construct from.</param>
        public ClientDoc( ClientDoc peer )
            : base( peer )
        {
            WriteFixedID();
        }

        /// <summary>
        /// Converting from a plain contact copies its data, so the type name must be rewritten or
        /// the element would keep the contact's name.
        /// </summary>
        public ClientDoc( ContactDoc peer )
            : base( peer )
        {
            WriteTypeName();
            WriteFixedID();
        }

        /// <summary>
        /// Constructor for a ClientDoc given a Contacts Doc as the parent. 
        /// Inserts itself into the document as a child of the Contacts parent.
        /// </summary>
        /// <param name="parent">The ContactsDoc to add the client doc to as a 
        /// child.</param>
        public ClientDoc( ContactsDoc parent )
            : base( parent, TYPE_NAME )
        {
            WriteFixedID();
        }

        /// <summary>
        /// Only the mortgages are copied explicitly here; the type name and fixed ID are written
        /// last so the peer's values cannot override them.
        /// </summary>
        public void Assign( ClientDoc peer )
        {
            base.Assign( peer );
            Mortgages.Assign( peer.Mortgages );
            
            WriteTypeName();
            WriteFixedID();
        }

        /// <summary>
        /// Dropping the cached wrappers forces the lazy getters to rebuild them against the current
        /// element after the sub-elements are destroyed.
        /// </summary>
        protected override void DestroySubElements()
        {
            _mortgages = null;
            _losspayees = null;
            _claimants = null;

            base.DestroySubElements();
        }

        /// <summary>
        /// Writes the constant client ID; calling it repeatedly is harmless because the value is
        /// always the same.
        /// </summary>
        public void WriteFixedID()
        {
            WriteFixedID( CLIENT_FIXED_ID );
        }

        #region mortgages

        private MortgagesDoc _mortgages;

        /// <summary>
        /// Used to get access to all fo the mortgage traning information 
        /// stored in the model in one XML Element.
        /// </summary>
        public MortgagesDoc Mortgages
        {
            [SchemaMethod( SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One )]
            get
            {
                // Created on first access and cached; the setter copies into this instance instead
                // of replacing it, so callers keep a live reference.
                return _mortgages ?? ( _mortgages = new MortgagesDoc( this ) );
            }
            set 
            {
                // Assign copies the given document's contents into the existing child rather than
                // attaching the passed object itself.
                Mortgages.Assign( value );
            }
        }

        /// <summary>
        /// Hackish way to write an old mortgage holder to place its value in the description.
        /// </summary>
        internal string OldMortgageHolder
        {
            // Read and written as a plain attribute on the client, separate from the Mortgages
            // child element.
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true )]
            get { return ReadString( ATTR_MORT_HOLDER ); }
            set { Write( ATTR_MORT_HOLDER, value ); }
        }

        /// <summary>
        /// Hackish way to write an old loan number to place its value in the description.
        /// </summary>
        internal string OldMortgageLoanNumber
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, RequiresReview = true )]
            get { return ReadString( ATTR_MORT_LOAN_NUM ); }
            set { Write( ATTR_MORT_LOAN_NUM, value ); }
        }

        #endregion

        #region LossPayees

        private LossPayeesDoc _losspayees;

        /// <summary>
        /// Used to get access to all fo the lossPayee traning information 
        /// stored in the model in one XML Element.
        /// </summary>
        public LossPayeesDoc LossPayees
        {
            [SchemaMethod( SchemaType = SchemaType.Element, RequiresReview = true, Recurrance = Recurrance.One )]
            get
            {
                // Lazily created and cached like Mortgages; cleared again in DestroySubElements.
                return _losspayees ?? ( _losspayees = new LossPayeesDoc( this ) );
            }
            set
            {
                LossPayees.Assign( value );
            }
        }

        #endregion

        #region claimants

        private ClaimantsDoc _claimants;

        /// <summary>
        /// Used to get access to all of the claimant information stored in the model in one XML Element.
        /// </summary>
        public ClaimantsDoc Claimants
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One,
                Documentation="ADDED:7-13-12 jqz pt8009 Added ability to store ECS claimants in Estimates."
                )]
            get
            {
                // Lazily created on first access so a client without claimants does not need the
                // element until it is used.
                return _claimants ?? ( _claimants = new ClaimantsDoc(this) );
            }
            set
            {
                Claimants.Assign( value );
            }
        }

        #endregion


        #region Utility

        /// <summary>
        /// Append all non-empty loss payees and client mortgages to a formatted
        /// list string. If a list is empty and showNone is true, indicate the
        /// list is empty ("None").
        /// </summary>
        /// <param name="showNone">Decides whether or not the clientMortgages line
        /// will be blank or will have "None" on it.</param>
        /// <returns>Client Mortgage String list with LossPayee String. --(Maybe None)</returns>
        public string GetInterestsList( bool showNone )
        {
            // A list counts as present only when its None box is unchecked and its text is
            // non-empty; with None checked, any stored text is ignored.
            string mortgageList = Mortgages.GetMortgageeList();
            bool mortgagePresent = !Mortgages.NoneChecked && !string.IsNullOrEmpty( mortgageList );

            string lossPayeeList = LossPayees.GetLossPayeeList();
            bool lossPayeePresent = !LossPayees.NoneChecked && !string.IsNullOrEmpty( lossPayeeList );

            // Decide what we are going to return?
            if ( ! mortgagePresent )
            {
                if ( ! lossPayeePresent )
                {
                    // Both absent: returns the localized "None" text or an empty string, depending
                    // on showNone.
                    return ( showNone ) ? RS.NONE : string.Empty;
                }
                else
                {
                    return lossPayeeList;
                }
            }
            else if ( lossPayeePresent )
            {
                // Mortgages always come first. For example, "Bank A" and "Bank B" give "Bank A,
                // Bank B".
                return mortgageList + ", " + lossPayeeList;
            }
            else
            {
                return mortgageList;
            }
        }

        #endregion

        #region XML ELE Req Methods

        protected override string TypeName
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                return TYPE_NAME;
            }
        }

        #endregion

    }
}
