using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;

namespace Ixrerio.Data.ProjPLShared 
{
    /// <summary>
    /// Exceptions document stores one set of exceptions which contains mulitple exceptions items.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class ExceptionsDoc : XactDocContainer<ExceptionDoc>
    {
        #region CLASS CONSTANTS

        // Exception Doc Tags
        private static readonly XMLTag TAG_NAME         = XMLTagStrings.GetTag("EXCEPTION_LIST");
        /// <summary>
        /// Key attribute; writing it re-sorts this list's position among its siblings.
        /// </summary>
        private static readonly XMLTag ATTR_NAME        = XMLTagStrings.GetTag("name");

        /// <summary>
        /// Stored as ATTR_VALUE_TD_* strings; missing or unknown text reads as Taxable.
        /// </summary>
        private static readonly XMLTag ATTR_TAX_DEFAULT = XMLTagStrings.GetTag("taxDefault");

        /// <summary>
        /// Matched exactly by the TaxDefault getter; changing it breaks reading existing data.
        /// </summary>
        private const string ATTR_VALUE_TD_TAXABLE       = "Taxable";
        private const string ATTR_VALUE_TD_NOT_TAXABLE   = "NotTaxable";

        #endregion

        #region ENUMS

        /// <summary>
        /// This type controls whether exceptions are taxed or not by default
        /// </summary>
        public enum TaxableDefault
        {
            /// <summary>
            /// The exception will be taxed.
            /// </summary>
            Taxable = 0,
            /// <summary>
            /// The exception will not be taxed.
            /// </summary>
            NotTaxable = 1,
        }

        #endregion

        #region CONSTRUCTORS/DISPOSE FUNCTION

        /// <summary>
        /// Creates a <see cref="ExceptionsDoc"/> document.
        /// </summary>
        public ExceptionsDoc() : base( TAG_NAME ) { }

        /// <summary>
        /// Creates a <see cref="ExceptionsDoc"/> document object from a existing <see cref="ExceptionsDoc"/>.
        /// </summary>
        /// <param name="peer">The <see cref="ExceptionsDoc"/> document that needs to be copied.</param>
        public ExceptionsDoc( [NotNull] ExceptionsDoc peer )
			: base( peer )
        {
        }

        /// <summary>
        /// Create a <see cref="ExceptionsDoc"/> document with a specific parent document.
        /// </summary>
        /// <param name="parent"> Parent document to use.</param>
        public ExceptionsDoc( [NotNull] XactDoc parent ) : base( parent, TAG_NAME ) { }

        #endregion

        #region OVERRIDE METHODS

        /// <summary>
        /// Returns the XML tag name.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        #endregion

        #region METHODS

        /// <summary>
        /// Copies the attributes and the sub-objects from the passed in document.
        /// </summary>
        /// <param name="peer">The <see cref="ExceptionsDoc"/> document that needs to be copied.</param>
        public void Assign( [NotNull] ExceptionsDoc peer )
        {
            // No state beyond the base class is copied.
            base.Assign( peer );
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or Sets the exception list(exception doc)  name for which the system should look into exception item list document.
        /// </summary>
        /// <value>
        /// Since the system works on a key based look-up mechanism, this exception name will be used as 
        /// the look up key. The user must have a exception list document with this name pre-defined. The format
        /// used is â€“ Locality: Exception List Name - Invisible Exception List Id
        /// </value>
        public string Name
        {
            // The name is the lookup key and the sort key for this list.
            [ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true ) ]
            get { return ReadString( ATTR_NAME ); }
            set
            {
                // Write first so the resort step sees the new name.
                Write( ATTR_NAME, value );
                // Keeps the container ordered by name after a rename; skipping it leaves the list
                // out of order.
                ResortPositionFromStringAttribute( ATTR_NAME );
            }
        }

        /// <summary>
        /// Gets or Sets whether exceptions are taxable or not by default
        /// </summary>
        /// <value>
        /// tax default flag.
        /// </value>
        public TaxableDefault TaxDefault
        {
            // Missing or unknown values read as Taxable.
            [ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.required, RequiresReview = true ) ]
            get
            {
                string val = ReadString( ATTR_TAX_DEFAULT );

                switch( val )
                {
                    case ATTR_VALUE_TD_TAXABLE:      return TaxableDefault.Taxable;
                    case ATTR_VALUE_TD_NOT_TAXABLE:  return TaxableDefault.NotTaxable;

                    default:                         return TaxableDefault.Taxable;
                }
            }

            // Values outside the enum write nothing and keep the previous stored value.
            set
            {
                switch( value )
                {
                    case TaxableDefault.Taxable:     Write( ATTR_TAX_DEFAULT, ATTR_VALUE_TD_TAXABLE ); break;
                    case TaxableDefault.NotTaxable:  Write( ATTR_TAX_DEFAULT, ATTR_VALUE_TD_NOT_TAXABLE ); break;
                }
            }
        }

        /// <summary>
        /// Returns the grouping primary key.
        /// </summary>
        /// <returns>primary key.</returns>
        public override string GetKey()
        {
            // Can return null or empty if Name is unset, unlike ExceptionDoc.GetKey which maps
            // empty to null.
            return Name;
        }

        #endregion

        /// <summary>
        /// Return exception that matches give cat/sel/act.  Will use the lowest value returned when looking
        /// with cat/sel/=.
        /// </summary>
        /// <param name="cat">Category to search</param>
        /// <param name="sel">selector to search</param>
        /// <param name="doc">Resulting Exception</param>
        /// <returns>True if doc set</returns>
        public bool GetFromException( string cat, string sel, out ExceptionDoc doc )
        {
            // Stays null when cat is null or empty, so the method returns false without scanning.
            doc                     = null;
            ExceptionDoc testDoc;
            // Reused across iterations and filled by reference from Get; the explicit Category
            // comparison rejects a result that is not an exact category match.
            ExceptionItemDoc itemDoc = default(ExceptionItemDoc);
            bool testMatch;

            // only test if cat has a valid value.
            if ( !string.IsNullOrEmpty( cat ) )
            {
                // Walks every exception; among all matches the most restrictive one is kept, not
                // the first.
                foreach ( ExceptionDoc exDoc in this )
                {
                    testMatch           = false;
                    testDoc             = exDoc;
                    // get exception item with right cat
                    if( testDoc.ExceptionItems.Get ( cat, out itemDoc ) &&
                        itemDoc.Category == cat )
                    {
                        // cat matches, lets see 
                        //   if it applies
                        //   all or not in selector list
                        if ( itemDoc.SelectorsToTax != ExceptionItemDoc.SelectorsToTaxType.All )
                        {
                            // With no selectors, InList can never match while NotInList matches
                            // everything.
                            if ( itemDoc.SelectorsList.Length > 0 )
                            {
                                // cat and act are null, so each list entry is treated as a bare
                                // selector pattern.
                                bool tempTest = IsTaxInList( itemDoc.SelectorsList, null, sel, null );
                                if ( ( tempTest && itemDoc.SelectorsToTax == ExceptionItemDoc.SelectorsToTaxType.InList ) ||
                                   ( !tempTest && itemDoc.SelectorsToTax == ExceptionItemDoc.SelectorsToTaxType.NotInList ) )
                                    testMatch = true;
                            }
                            else if ( itemDoc.SelectorsToTax == ExceptionItemDoc.SelectorsToTaxType.NotInList )
                                testMatch = true;
                        }
                        else
                            testMatch = true;
                    }

                    // The first match seeds doc; later matches replace it only when
                    // IsExceptionMoreRestrictive says so, so ties keep the earlier exception.
                    if ( testMatch )
                        if ( doc == null )
                            doc = testDoc;
                        else if ( doc.IsExceptionMoreRestrictive( testDoc ) )
                            doc = testDoc;
                }
            }

            // True exactly when at least one exception matched.
            return ( doc != null );
        }

        /// <summary>
        /// Test if category/selector/action are in list.  List is comma delimited.
        /// "Cat sel act" - specific
        /// "Cat sel *" - any action for selector match
        /// "Cat* sel" - any category starting with prefix set that matches selector, all actions
        /// "Cat sel? - any selector
        /// </summary>
        /// <param name="listText">List of text to compare against.  Desc of format is above</param>
        /// <param name="cat">Category to match</param>
        /// <param name="sel">Selector to match</param>
        /// <param name="act">Action to match</param>
        /// <returns><c>True</c> if cat/sel/action set is in list of match criteria</returns>
        public static bool IsTaxInList( [ NotNull ] string listText, string cat, [ NotNull ] string sel, string act )
        {
            // The list is upper-cased but cat, sel and act are not, so callers must pass
            // upper-case values for WildcardMatch to line up.
            listText            = listText.ToUpper();
            int start           = 0;
            int pos             = 0;
            int listTextLength  = listText.Length;

            // Ends after the last segment (pos < 0) or when start passes the end; a trailing comma
            // leaves nothing more to test.
            while ( pos >= 0 && start < listTextLength )
            {
                string rule;
                // Entries are comma separated; empty entries such as ",," are skipped below.
                pos             = listText.IndexOf(',' , start);
                if ( pos < 0 )
                    rule        = listText.Substring( start );
                else
                {
                    rule        = listText.Substring( start, pos - start );
                    start       = pos + 1;
                }

                rule            = rule.Trim();
                // check for empty value
                if ( rule.Length != 0 )
                {
                    // The first space splits category from selector; later spaces stay inside the
                    // selector.
                    int itemPos     = rule.IndexOf(' ');
                    string testCat  = null;
                    string testSel;

                    // Without a category the whole entry is a selector pattern and testCat stays
                    // null.
                    if ( cat != null )
                    {
                        // if there is no more entries, it's for all sel/acts
                        if (itemPos < 0)
                        {
                            testCat = rule.Trim();
                            testSel = "*";
                        }
                        // there is a selector, find out what it is
                        else
                        {
                            testCat = rule.Substring( 0, itemPos ).Trim();
                            testSel = rule.Substring( itemPos + 1 ).Trim();
                        }
                    }
                    else
                        testSel  = rule.Trim();

                    // Categories are three characters long; e.g. "ABC*" keeps "ABC" and the
                    // selector, while "ABCDEF" becomes category "ABC" with selector "DEF",
                    // replacing any selector after a space.
                    if ( cat != null && testCat.Length > 3 )
                    {
                        // If asterisk was found at the end of the category then it implies that the exception
                        // is meant for selector or action. In that way it is a secondary identifier and should 
                        // not be used to identify the exception.
                        if ( testCat[ 3 ] == '*' )
                            testCat     = testCat.Substring( 0, 3 );
                        else
                        {
                            testSel     = testCat.Substring( 3 );
                            testCat     = testCat.Substring( 0, 3 );
                        }
                    }

                    // if we're checking an action, look for a 'DMO' category
                    if ( act != null && act == "-" )
                        if ( SysString.WildcardMatch( "DMO", testCat ) )
                            return true;
                        else
                          continue;
                    else if ( cat != null && !SysString.WildcardMatch( cat, testCat ) )
                        continue;

                    // category or act not being checked or match category, check selector.
                    if ( SysString.WildcardMatch( sel, testSel ) )
                        return true;
                }
            }

            // No entry matched, including the case of an empty or all-blank list.
            return false;
        }
    }
}
