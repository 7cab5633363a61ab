/*
 * Defines a record holding an original description and cost alongside a replacement description
 * and cost, and a list document that stores such records as children. Each record property reads
 * or writes one named attribute through the base helpers. The list has a fixed TAG_NAME, which its
 * parameterless and parent-only constructors use; the constructors that take a tag use the given
 * one instead. Every retrieval method follows one pattern: build an empty record, let the base
 * child lookup fill it, and return null with false when that fails.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    #region XVAsBuiltUserDefinedFeatureDoc

    /// <summary>
    /// XVAsBuiltUserDefinedFeatureDoc
    /// Points to and overrides a regular sketch replacement cost
    /// </summary>
    [ClassCertified( NoMonetaryCalculations = true )]
    public class XVAsBuiltUserDefinedFeatureDoc : XactDoc
    {

        #region Constructor/Factory

		/// <summary>
		/// Names the element TAG_NAME. The list's getters use this form to create their empty
		/// targets.
		/// </summary>
		public XVAsBuiltUserDefinedFeatureDoc() : base( TAG_NAME )
        {
        }

        public XVAsBuiltUserDefinedFeatureDoc( XVAsBuiltUserDefinedFeatureDoc peer ) : base( peer )
        {
        }

        /// <summary>
        /// Attaches the new record to parent under the same element name.
        /// </summary>
        public XVAsBuiltUserDefinedFeatureDoc(XactDoc parent) : base( parent, TAG_NAME )
        {
        }

        #endregion


        #region Member Fuctions

		/// <summary>
		/// Takes the peer's data through the base Assign.
		/// </summary>
		public void Assign( XVAsBuiltUserDefinedFeatureDoc peer )
        {
            base.Assign(peer);
        }

        #endregion


        #region Member Variables/Accessors

		//orig item
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_AS_BUILT_USER_DEFINED_FEATURE" );
		
		private static readonly XMLTag ATTR_ORIG_DESC = XMLTagStrings.GetTag( "originalDesc" );
		/// <summary>
		/// The original and replacement values are kept as four separate attributes. Nothing in
		/// this class computes the replacement cost from the original.
		/// </summary>
		public String OriginalDesc
		{
			get { return ReadString(ATTR_ORIG_DESC); }
			set { Write( ATTR_ORIG_DESC, value ); }
		}

		private static readonly XMLTag ATTR_ORIG_COST = XMLTagStrings.GetTag( "originalCost" );
		public Double OriginalCost
		{
			get { return ReadDouble(ATTR_ORIG_COST); }
			set { Write( ATTR_ORIG_COST, value ); }
		}

		private static readonly XMLTag ATTR_REPL_DESC = XMLTagStrings.GetTag( "replacementDesc" );
		public String ReplacementDesc
		{
			get { return ReadString(ATTR_REPL_DESC); }
			set { Write( ATTR_REPL_DESC, value ); }
		}

		private static readonly XMLTag ATTR_REPL_COST = XMLTagStrings.GetTag( "replacementCost" );
		public Double ReplacementCost
		{
			get { return ReadDouble(ATTR_REPL_COST); }
			set { Write( ATTR_REPL_COST, value ); }
		}

		/// <summary>
		/// Returns TAG_NAME as this record's element name.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

        #endregion


    }

    #endregion

    #region XVAsBuiltUserDefinedFeaturesDoc
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVAsBuiltUserDefinedFeaturesDoc : XactDoc
    {

		/// <summary>
		/// Element name used by the constructors that take no tag argument.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_AS_BUILT_USER_DEFINED_FEATURES" );

        #region Constructor

        public XVAsBuiltUserDefinedFeaturesDoc() : base( TAG_NAME )
        {
        }

        /// <summary>
        /// Uses the caller's tag as the element name instead of TAG_NAME.
        /// </summary>
        public XVAsBuiltUserDefinedFeaturesDoc(XMLTag tag) : base( tag )
        {
        }

        public XVAsBuiltUserDefinedFeaturesDoc( XVAsBuiltUserDefinedFeaturesDoc peer ) : base( peer )
        {
        }

        public XVAsBuiltUserDefinedFeaturesDoc(XactDoc parent) : base( parent, TAG_NAME )
        {
        }

        /// <summary>
        /// Attaches the list to parent under the caller's tag.
        /// </summary>
        public XVAsBuiltUserDefinedFeaturesDoc(XactDoc parent, XMLTag tag) : base( parent, tag )
        {
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// Appends doc as the last child. This method makes no duplicate check.
        /// </summary>
        public void Add( XVAsBuiltUserDefinedFeatureDoc doc )
        {
            AppendChild(doc);
        }

        public int GetCount()
        {
            return GetChildCount();
        }

        /// <summary>
        /// Returns the first child in a fresh record, or null and false when GetFirstChild finds
        /// none.
        /// </summary>
        public bool GetFirst(out XVAsBuiltUserDefinedFeatureDoc doc)
        {
            XVAsBuiltUserDefinedFeatureDoc d = new XVAsBuiltUserDefinedFeatureDoc();
            if (GetFirstChild(d))
            {
                doc = d;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Gives the child after doc, or false and null once doc is the last one. Loops therefore
        /// run GetFirst, then GetNext on each result until it returns false.
        /// </summary>
        public bool GetNext(XVAsBuiltUserDefinedFeatureDoc doc, out XVAsBuiltUserDefinedFeatureDoc nextDoc)
        {
            XVAsBuiltUserDefinedFeatureDoc d = new XVAsBuiltUserDefinedFeatureDoc();
            if (GetNextChild(doc, d))
            {
                nextDoc = d;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Gets the child at position n. The out value is null whenever GetNthChild fails.
        /// </summary>
        public bool GetNth( int n, out XVAsBuiltUserDefinedFeatureDoc doc )
        {
            XVAsBuiltUserDefinedFeatureDoc d = new XVAsBuiltUserDefinedFeatureDoc();
            if (GetNthChild(n, d))
            {
                doc = d;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Gives the child before doc, or null and false at the front of the list.
        /// </summary>
        public bool GetPrev(XVAsBuiltUserDefinedFeatureDoc doc, out XVAsBuiltUserDefinedFeatureDoc prevDoc)
        {
            XVAsBuiltUserDefinedFeatureDoc d = new XVAsBuiltUserDefinedFeatureDoc();
            if (GetPrevChild(doc, d))
            {
                prevDoc = d;
                return true;
            }

            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Removes doc through RemoveChild, passing null as the second argument.
        /// </summary>
        public void Remove( XVAsBuiltUserDefinedFeatureDoc doc )
        {
            RemoveChild(doc, null);
        }

        /// <summary>
        /// Removes every child of this list.
        /// </summary>
        public void RemoveAll( )
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Reports the fixed TAG_NAME as this list's element name.
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        #endregion
    }
    #endregion
}
