using Core.Sys;

using System.Collections;

using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified( NoMonetaryCalculations = true )]
    public class ComponentDivDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<ComponentDoc>
    {
        #region Constructors

        /// <summary>
        /// newing up this doc inserts it into the document as well so phrase can
        /// add to this div
        /// </summary>
        public ComponentDivDoc( XMLTag tag )
            : base( tag )
        {
        }


        public ComponentDivDoc( [NotNull] ComponentDivDoc peer)
            : base(peer)
        {
        }


        public ComponentDivDoc( [NotNull]XactDoc parent, XMLTag tag )
            : base( parent, tag )
        {
        }


		internal ComponentDivDoc( int empty )
			: base( empty )
        {
        }


		#endregion

		#region Properties

        /// <summary>
        /// number of component children
        /// </summary>
		public int Count
		{
            [SchemaMethod( ExcludeFromSchema = true )]
			get
			{
                return GetChildCount();
			}
		}

        /// <summary>
        /// Returns the ComponentDoc associated with the n iteration of the container.
        /// </summary>
        public ComponentDoc this[ int n ]
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                // A new full ComponentDoc is used as the probe; it returns null when n is out of
                // range.
                ComponentDoc component = new ComponentDoc();
                if ( GetNthChild( n, component ) )
                    return component;

                return null;
            }
        }

        #region Highest ID

        /// <summary>
        /// the highest ID of all the components in this CDD
        /// </summary>
		public int HighestID
		{
            [SchemaMethod( ExcludeFromSchema = true )]
			get
			{
				// Starts at 0, so an empty container or one with only non-positive IDs reports 0.
				int highestID = 0;

				ComponentDoc component = new ComponentDoc( 0 );
                if ( GetFirstChild( component ) )
                {
                    do
                    {
                        int id = component.ID;
                        if ( id > highestID )
                            highestID = id;
                    } while ( GetNextChild( component, component ) );
                }
				return highestID;
			}
		}

		#endregion

		#endregion


        #region Navigation

        /// <summary>
        /// Add a component to the database in ordered position.
        /// </summary>
        public void Add( [NotNull] ComponentDoc componentDoc )
        {
            ComponentDoc component = new ComponentDoc( 0 );
            if ( GetFirstChild( component ) )
            {
                do
                {
                    // Children are kept in Compare order with BSC fields ignored. An equal
                    // component is replaced in place by inserting the new one and then removing
                    // the old one, which keeps its position.
                    int result = component.Compare( componentDoc, false );
                    if ( result == 0 )
                    {
                        AddChildBefore( component, componentDoc );
                        RemoveChild( component );
                        return;
                    }
                    // The first larger child marks the insertion point; if none is found, the new
                    // component is appended at the end.
                    if ( result > 0 )
                    {
                        AddChildBefore( component, componentDoc );
                        return;
                    }
                } while ( GetNextChild( component, component ) );
            }
            AppendChild( componentDoc );
        }

        /// <summary>
        /// Method to determine the existence and determine the actual id of the component.
        /// </summary>
        public bool Exists( [NotNull] ComponentDoc componentDoc, out int id )
        {
            id = 0;

            ComponentDoc component = new ComponentDoc( 0 );
            if ( GetFirstChild( component ) )
            {
                do
                {
                    int result = component.Compare( componentDoc, false );
                    if ( result == 0 )
                    {
                        id = component.ID;
                        return true;
                    }
                    // Because the list is sorted by Code first, the scan can stop once the codes
                    // pass the target's code.
                    if ( string.CompareOrdinal( component.Code, componentDoc.Code ) > 0 )
                        return false;
                } while ( GetNextChild( component, component ) );
            }
            return false;
        }

        /// <summary>
        /// remove a specific instance of a ComponentDoc from the container.
        /// </summary>
        public void Remove( ComponentDoc doc )
        {
			RemoveChild( doc );
        }

        /// <summary>
        /// remove all of the childrent of the container
        /// </summary>
        public void RemoveAll()
        {
			RemoveAllChildren();
        }

        /// <summary>
        /// Get a specific component by ID.
        /// </summary>
        public bool Get( int id, out ComponentDoc doc )
        {
            doc = new ComponentDoc( 0 );
			// IDs are looked up by their prefixed text form, for example 7 as "CMP7".
			return GetDocFromID( ComponentDoc.IDPrefix + id, doc );
        }

		/// <summary>
		/// Get the first component from its code.
		/// </summary>
		/// <param name="code">component code.</param>
		/// <param name="doc">returns component.</param>
		/// <returns>true if the coded was found.</returns>
		public bool GetFirstFromCode( string code, out ComponentDoc doc )
		{
			if ( ! GetFirst( out doc ) )
				return false;

			do
			{
				// This is a linear scan with exact, case-sensitive matching.
				if ( doc.Code == code )
					return true;

			} while ( GetNext( ref doc ) );

			return false;
		}

		public bool GetFirst( out ComponentDoc doc )
		{
            ComponentDoc component = new ComponentDoc( 0 );
            if ( GetFirstChild( component ) )
            {
                doc = component;
                return true;
            }
            doc = null;
            return false;
		}


        public bool GetNext( [NotNull]ComponentDoc doc, out ComponentDoc nextDoc )
		{
            ComponentDoc component = new ComponentDoc( 0 );
			if ( GetNextChild( doc, component ) )
            {
                nextDoc = component;
                return true;
            }
            nextDoc = null;
            return false;
        }

        public bool GetNext( ref ComponentDoc doc )
        {
            // The same variable is used both as input and output, so on failure doc becomes null.
            return GetNext( doc, out doc );
        }

		public bool HasChildren()
		{
			return base.HasChildren();
		}

		#endregion

        #region find

        /// <summary>
        /// Method to find the component
        /// </summary>
        public bool Find( [NotNull] ComponentDoc component, out int id, bool compareBSC )
        {
            id = 0;

            ComponentDoc componentDoc;
            if ( GetFirst( out componentDoc ) )
            {
                do
                {
                    // compareBSC here can make matching stricter than Add, which always ignores
                    // BSC. The early exit on Code still relies on Add's ordering.
                    int result = componentDoc.Compare( component, compareBSC);
                    if ( result == 0 )
                    {
                        id = componentDoc.ID;
                        return true;
                    }

                    if ( string.CompareOrdinal( componentDoc.Code, component.Code ) > 0 )
                        return false;
                } while ( GetNext( ref componentDoc ) );
            }

            return false;
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Enumerates through GetFirst and GetNext, which reuse probe documents.
            return new XactDocGetFirstNextEnumerator<ComponentDoc>( this );
        }

        #endregion
	}

    [ClassCertified( NoMonetaryCalculations = true )]
    public partial class MatComponentsDoc : ComponentDivDoc
    {
        #region Locals

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "MAT_COMPONENTS" );

        #endregion

        #region Constructors

        /// <summary>
        /// newing up this doc inserts it into the document as well so phrase can
        /// add to this div
        /// </summary>
        public MatComponentsDoc() : base( TAG_NAME )
        {
        }

        /// <summary>
        /// newing up this doc inserts it into the document as well so phrase can
        /// add to this div
        /// </summary>
        public MatComponentsDoc( [NotNull] MatComponentsDoc peer ) 
            : base( peer )
        {
        }


        public MatComponentsDoc( [NotNull]XactDoc parent ) 
            : base( parent, TAG_NAME )
        {
        }


		internal MatComponentsDoc( int empty )
			: base( empty )
        {
        }


		#endregion

		#region Properties

		#region Virtual Function overrides

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		#endregion

		#endregion
	}

	/// <summary>
    /// Holder for the equipment components.
    /// </summary>
    [SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.ComponentDoc")]
    [ClassCertified( NoMonetaryCalculations = true )]
    public partial class EquComponentsDoc : ComponentDivDoc
    {
        #region Locals

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "EQU_COMPONENTS" );

        #endregion

        #region Constructors

        /// <summary>
        /// newing up this doc inserts it into the document as well so phrase can
        /// add to this div
        /// </summary>
        public EquComponentsDoc() : base( TAG_NAME )
        {
        }

        /// <summary>
        /// newing up this doc inserts it into the document as well so phrase can
        /// add to this div
        /// </summary>
        public EquComponentsDoc( [NotNull] EquComponentsDoc peer )
            : base( peer )
        {
        }


        public EquComponentsDoc( [NotNull]XactDoc parent ) 
            : base( parent, TAG_NAME )
        {
        }

		#endregion

		#region Properties

		#region Virtual Function overrides

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		#endregion

		#endregion
	}
}
