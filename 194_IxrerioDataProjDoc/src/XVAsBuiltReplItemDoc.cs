/*
 * Defines a record that pairs an original item (tag, description, percent, quantity, cost) with
 * its replacement (tag, description, quality, cost), plus a checkbox flag, and a list document
 * that holds such records as children. Each record property maps to one named attribute through
 * the base Read and Write helpers, typed as string, double, int or bool. The list offers add,
 * count, remove and positional or stepwise retrieval. Each getter builds a fresh record, lets the
 * base child lookup fill it, and hands back null whenever that lookup fails.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    #region XVAsBuiltReplItemDoc

    /// <summary>
    /// Available item to replace
    /// </summary>
    [ClassCertified( NoMonetaryCalculations = true )]
    public class XVReplItemDoc : XactDoc
    {

        #region Constructor/Factory

		/// <summary>
		/// Names the element with TAG_NAME. The list's getters rely on this parameterless form for
		/// their empty targets.
		/// </summary>
		public XVReplItemDoc() : base( TAG_NAME )
        {
        }

        public XVReplItemDoc( XVReplItemDoc peer ) : base( peer )
        {
        }

        /// <summary>
        /// Creates the record attached to parent, under the same element name.
        /// </summary>
        public XVReplItemDoc(XactDoc parent) : base( parent, TAG_NAME )
        {
        }

        #endregion


        #region Member Fuctions

		/// <summary>
		/// Takes the peer's data through the base Assign.
		/// </summary>
		public void Assign( XVReplItemDoc peer )
        {
            base.Assign(peer);
        }

        #endregion


        #region Member Variables/Accessors

		//orig item
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_AS_BUILT_REPLACEMENT_ITEM" );
		
		private static readonly XMLTag ATTR_ORIG_TAG = XMLTagStrings.GetTag( "originalTag" );
		public String OriginalTag
		{
			get { return ReadString(ATTR_ORIG_TAG); }
			set { Write( ATTR_ORIG_TAG, value ); }
		}

		
		private static readonly XMLTag ATTR_ORIG_DESC = XMLTagStrings.GetTag( "originalDesc" );
		public String OriginalDesc
		{
			get { return ReadString(ATTR_ORIG_DESC); }
			set { Write( ATTR_ORIG_DESC, value ); }
		}


		private static readonly XMLTag ATTR_PERCENT = XMLTagStrings.GetTag( "percent" );
		/// <summary>
		/// The setter passes the value straight to Write; no range check is made here.
		/// </summary>
		public Double Percent
		{
			get { return ReadDouble(ATTR_PERCENT); }
			set { Write( ATTR_PERCENT, value ); }
		}


		private static readonly XMLTag ATTR_QUANTITY = XMLTagStrings.GetTag( "quantity" );
		public int Quantity
		{
			get { return ReadInt(ATTR_QUANTITY); }
			set { Write( ATTR_QUANTITY, value ) ;}
		}

		//replaced item
		private static readonly XMLTag ATTR_REPL_TAG = XMLTagStrings.GetTag( "replacementTag" );
		public String ReplacementTag
		{
			get { return ReadString(ATTR_REPL_TAG); }
			set { Write( ATTR_REPL_TAG, value ); }
		}
		
		private static readonly XMLTag ATTR_REPL_DESC = XMLTagStrings.GetTag( "replacementDesc" );
		public String ReplacementDesc
		{
			get { return ReadString(ATTR_REPL_DESC); }
			set { Write( ATTR_REPL_DESC, value ); }
		}
		
		private static readonly XMLTag ATTR_REPL_QUAL = XMLTagStrings.GetTag( "replacementQuality" );
		public String ReplacementQuality
		{
			get { return ReadString(ATTR_REPL_QUAL); }
			set { Write( ATTR_REPL_QUAL, value ); }
		}
		
		private static readonly XMLTag ATTR_ORIG_COST = XMLTagStrings.GetTag( "originalCost" );
		/// <summary>
		/// OriginalCost and ReplacementCost are held side by side as separate double attributes.
		/// Nothing in this class derives one from the other.
		/// </summary>
		public Double OriginalCost
		{
			get { return ReadDouble(ATTR_ORIG_COST); }
			set { Write( ATTR_ORIG_COST, value ); }
		}

		private static readonly XMLTag ATTR_REPL_COST = XMLTagStrings.GetTag( "replacementCost" );
		public Double ReplacementCost
		{
			get { return ReadDouble(ATTR_REPL_COST); }
			set { Write( ATTR_REPL_COST, value ); }
		}

		private static readonly XMLTag ATTR_CB_CHECKED = XMLTagStrings.GetTag( "checkboxChecked" );
		/// <summary>
		/// Read through ReadBool, so this is the record's only true/false attribute; the others are
		/// strings and numbers.
		/// </summary>
		public bool CheckboxChecked
		{
			get { return ReadBool(ATTR_CB_CHECKED); }
			set { Write( ATTR_CB_CHECKED, value ); }
		}


		/// <summary>
		/// Reports TAG_NAME, matching the name the constructors pass to the base.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

        #endregion

    }

    #endregion

    #region XVReplItemsDoc

    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVReplItemsDoc : XactDoc
    {
        #region Constructor

		/// <summary>
		/// Takes the element name from the caller, so this list has no fixed tag and can be placed
		/// under whatever name its owner picks.
		/// </summary>
		public XVReplItemsDoc(XMLTag tag) : base( tag )
        {
        }

        public XVReplItemsDoc( XVReplItemsDoc peer ) : base( peer )
        {
        }

        public XVReplItemsDoc(XactDoc parent, XMLTag tag) : base( parent, tag )
        {
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// Appends the record at the end. This method makes no duplicate check.
        /// </summary>
        public void Add( XVReplItemDoc doc )
        {
            AppendChild(doc);
        }

        public int GetCount()
        {
            return GetChildCount();
        }

        /// <summary>
        /// Returns the first child in a fresh record, or false with null when GetFirstChild finds
        /// none.
        /// </summary>
        public bool GetFirst( out XVReplItemDoc doc )
        {
			XVReplItemDoc d = new XVReplItemDoc();
            if (GetFirstChild(d))
            {
                doc = d;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Steps from doc to the following child. A false result with a null nextDoc marks the end,
        /// so a full walk is GetFirst followed by GetNext on each result until it returns false.
        /// </summary>
        public bool GetNext( XVReplItemDoc doc, out XVReplItemDoc nextDoc )
        {
			XVReplItemDoc d = new XVReplItemDoc();
            if (GetNextChild(doc, d))
            {
                nextDoc = d;
                return true;
            }

            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Looks up a child by position n. The out value is null whenever GetNthChild reports no
        /// such child.
        /// </summary>
        public bool GetNth( int n, out XVReplItemDoc doc )
        {
			XVReplItemDoc d = new XVReplItemDoc();
            if (GetNthChild(n, d))
            {
                doc = d;
                return true;
            }

            doc = null;
            return false;
        }

        /// <summary>
        /// Steps backward from doc, returning false and null before the first child.
        /// </summary>
        public bool GetPrev( XVReplItemDoc doc, out XVReplItemDoc prevDoc )
        {
			XVReplItemDoc d = new XVReplItemDoc();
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
        public void Remove( XVReplItemDoc doc )
        {
            RemoveChild(doc, null);
        }

        /// <summary>
        /// Removes all children of this list.
        /// </summary>
        public void RemoveAll( )
        {
            RemoveAllChildren();
        }

        #endregion
    }
    #endregion
}
