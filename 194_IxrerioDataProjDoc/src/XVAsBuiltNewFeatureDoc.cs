/*
 * Defines a stored record for one new feature (tag, description, quantity, replacement cost) and a
 * list document that holds such records as child elements. Each record property reads or writes
 * one named attribute through the base Read and Write helpers, so the record keeps no instance
 * fields of its own, only static tag constants. The list wraps the base child calls for adding,
 * counting, removing and walking. A typical walk calls GetFirst, then passes each result to
 * GetNext until it returns false.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    #region XVAsBuiltNewFeatureDoc

    /// <summary>
    /// XVAsBuiltNewFeatureItem
    /// Points to and "offsets" a regular sketch
    /// </summary>
    [ClassCertified( NoMonetaryCalculations = true )]
    public class XVNewFeatureDoc : XactDoc
    {
        #region Constructor/Factory

		/// <summary>
		/// Creates a record whose element is named by TAG_NAME. The list's getters below also use
		/// this parameterless form to make the empty record that the base lookup fills.
		/// </summary>
		public XVNewFeatureDoc() : base( TAG_NAME )
        {
        }

        public XVNewFeatureDoc( XVNewFeatureDoc peer ) : base( peer )
        {
        }

        /// <summary>
        /// Creates the record under the given parent document, with the same element name.
        /// </summary>
        public XVNewFeatureDoc(XactDoc parent) : base( parent, TAG_NAME )
        {
        }

        #endregion


        #region Member Fuctions

		/// <summary>
		/// Takes the peer's data through the base Assign. The typed parameter limits callers to
		/// another record of this kind.
		/// </summary>
		public void Assign( XVNewFeatureDoc peer )
        {
            base.Assign(peer);
        }

        #endregion


        #region Member Variables/Accessors

		//orig item
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_AS_BUILT_NEW_FEATURE" );
		
		private static readonly XMLTag ATTR_TAG = XMLTagStrings.GetTag( "tag" );
		public String Tag
		{
			get { return ReadString(ATTR_TAG); }
			set { Write( ATTR_TAG, value ); }
		}

		
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc" );
		public String Desc
		{
			get { return ReadString(ATTR_DESC); }
			set { Write( ATTR_DESC, value ); }
		}

		
		private static readonly XMLTag ATTR_QUANTITY = XMLTagStrings.GetTag( "quantity" );
		/// <summary>
		/// Quantity is stored as an int attribute and ReplacementCost as a double. The attribute
		/// name replacementCost is also used by the replacement item record.
		/// </summary>
		public int Quantity
		{
			get { return ReadInt(ATTR_QUANTITY); }
			set { Write( ATTR_QUANTITY, value ) ;}
		}

		private static readonly XMLTag ATTR_REPL_COST = XMLTagStrings.GetTag( "replacementCost" );
		public Double ReplacementCost
		{
			get { return ReadDouble(ATTR_REPL_COST); }
			set { Write( ATTR_REPL_COST, value ); }
		}

		/// <summary>
		/// Reports TAG_NAME as this record's element name, matching the name the constructors pass
		/// to the base.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
        #endregion

    }

    #endregion

    #region XVAsBuiltNewFeaturesDoc

    /// <summary>
    /// array of the XVAsBuiltNewFeatures
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVNewFeaturesDoc : XactDoc
    {
        #region Constructor

		/// <summary>
		/// The caller supplies the element name, so this list has no fixed tag and the same class
		/// can sit under different element names.
		/// </summary>
		public XVNewFeaturesDoc(XMLTag tag) : base( tag )
        {
        }

        public XVNewFeaturesDoc( XVNewFeaturesDoc peer ) : base( peer )
        {
        }

        public XVNewFeaturesDoc(XactDoc parent, XMLTag tag) : base( parent, tag )
        {
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// Appends the record as the last child. This method itself makes no duplicate check.
        /// </summary>
        public void Add( XVNewFeatureDoc doc )
        {
            AppendChild(doc);
        }

        public int GetCount()
        {
            return GetChildCount();
        }

        /// <summary>
        /// Fills a fresh record from the first child. When GetFirstChild finds none, doc is null
        /// and the result is false, so callers must test the result before using doc.
        /// </summary>
        public bool GetFirst( out XVNewFeatureDoc doc )
        {
			XVNewFeatureDoc d = new XVNewFeatureDoc();
            if (GetFirstChild(d))
            {
                doc = d;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Finds the child after doc and returns it in nextDoc, or returns false with null at the
        /// end. Example: with three children, GetFirst gives the first and two GetNext calls give
        /// the second and third; a third GetNext returns false.
        /// </summary>
        public bool GetNext( XVNewFeatureDoc doc, out XVNewFeatureDoc nextDoc )
        {
			XVNewFeatureDoc d = new XVNewFeatureDoc();
            if (GetNextChild(doc, d))
            {
                nextDoc = d;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Looks up a child by position n through GetNthChild. The out value is null whenever that
        /// call returns false.
        /// </summary>
        public bool GetNth( int n, out XVNewFeatureDoc doc )
        {
			XVNewFeatureDoc d = new XVNewFeatureDoc();
            if (GetNthChild(n, d))
            {
                doc = d;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Mirrors GetNext but walks toward the front, returning false and null before the first
        /// child.
        /// </summary>
        public bool GetPrev( XVNewFeatureDoc doc, out XVNewFeatureDoc prevDoc )
        {
			XVNewFeatureDoc d = new XVNewFeatureDoc();
            if (GetPrevChild(doc, d))
            {
                prevDoc = d;
                return true;
            }

            prevDoc = null;
            return false;
        }

        /// <summary>
        /// Removes the given record through RemoveChild, passing null as the second argument.
        /// </summary>
        public void Remove( XVNewFeatureDoc doc )
        {
            RemoveChild(doc, null);
        }

        /// <summary>
        /// Removes every child of this list.
        /// </summary>
        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        #endregion
    }
    #endregion
}
