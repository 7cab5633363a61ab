using System;
using System.Linq;
using Core.Sys;

// ReSharper disable CSharpWarnings::CS1591
namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// A hand-written phone container. The schema attribute presents it as a container of
	/// RDPhoneDoc, even though it derives from XactDoc rather than XactDocContainer.
	/// </summary>
	[Core.Sys.SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.RDPhoneDoc")]
	[Core.Sys.ClassCertified( NoMonetaryCalculations = true )]
	public class RDPhonesDoc : Core.Sys.XactDoc
	{
		#region declarations
		// static
		internal static readonly Core.Sys.XMLTag 
			TAG_NAME = Core.Sys.XMLTagStrings.GetTag( "PHONES" );
		
		#endregion declarations
		#region constructors
		/// <summary>
		/// Construct a <see cref="RDPhonesDoc"/>.
		/// </summary>
		//Added once for each constructor
		
		public RDPhonesDoc()
			: base( TAG_NAME )
		{
		}

        public RDPhonesDoc( RDPhonesDoc peer )
			: base( peer )
		{
		}

		/// <summary>
		/// Construct a <see cref="RDPhonesDoc"/> that is
		/// contained within the <paramref name="parent"/>.
		/// </summary>
		/// <param name="parent">The parent to contain this
		/// instance.</param>
        public RDPhonesDoc( Core.Sys.XactDoc parent )
			: base( parent, TAG_NAME )
		{
		}
		
		#endregion constructors

        #region methods
		//Added once for each constructor
		/// <summary>
		/// Assign values from the <paramref name="peer"/> to this instance.
		/// </summary>
		/// <param name="peer">An instance of the class that will have its values assigned to this instance.</param>
		public void Assign( RDPhonesDoc peer )
		{
			base.Assign( peer );
		}
		#endregion methods

		//Added once for each class
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Counts only child elements with the PHONE tag, so other children do not inflate the
		/// count. It is left out of the schema.
		/// </summary>
		public int Count
		{
			[SchemaMethod( ExcludeFromSchema = true )]
			get { return GetChildCountCheckTag( RDPhoneDoc.TAG_NAME ); }
		}

		/// <summary>
		/// Adds a phone while keeping one entry per type, compared without regard to case. A
		/// primary phone, or one matching the type of the current first phone, goes to the front. A
		/// null phoneDoc or a null Type throws.
		/// </summary>
		public void AddPhone( RDPhoneDoc phoneDoc )
		{
			RDPhoneDoc firstPhone;
			string type = phoneDoc.Type.ToUpper();
			bool newPrimary = phoneDoc.Primary;
			bool xceptionFirstPhoneSelected = false;
			if( GetFirstPhone( out firstPhone ) )
			{
				// Records whether the new phone replaces the type of the phone currently first, so
				// the replacement can take back the front position.
				xceptionFirstPhoneSelected = String.Compare(firstPhone.Type, type, StringComparison.CurrentCultureIgnoreCase) == 0;

				// If the addition phone is primary, remove the primary flag from the
				// old primary phone number.
				if( newPrimary && firstPhone.Primary )
				{
					// Clears the old flag before the new primary is added, so that two primaries
					// never coexist; only the first phone is checked here.
					firstPhone.Primary = false;
				}

				// If the type of phone already exists, remove the old one 
				// and add the new one.
				do
				{
					// If the phone number already exists, delete it.
					string currentType = firstPhone.Type.ToUpper();
					// The loop stops after the first match, so only one existing phone of the same
					// type is removed.
					if( currentType == type )
					{
						// The loop breaks at once because firstPhone now refers to a removed
						// element and cannot be used to step to the next one.
						RemoveChild( firstPhone, null );
						break;
					}
				}
				while( GetNextPhone( ref firstPhone ) );
			}

			// The first phone is fetched again here because the removal above may have changed
			// which phone is first.
			if( phoneDoc.Primary || xceptionFirstPhoneSelected )
			{
				if( GetFirstPhone( out firstPhone ) )
					AddChildBefore( firstPhone, phoneDoc );
				else
					AppendChild( phoneDoc );
			}
			else
			{
				AppendChild( phoneDoc );
			}
			// Runs after every addition so that a lone phone always ends up flagged primary.
			CheckPrimaryPhone();
		}

		/// <summary>
		/// Removes the phone, then re-checks the primary flag so that a single remaining phone
		/// becomes primary.
		/// </summary>
		public void RemovePhone( RDPhoneDoc doc )
		{
			RemoveChild( doc, null );
			CheckPrimaryPhone();
		}

		/// <summary>
		/// Gets the first RDPhoneDoc in this container.
		/// </summary>
		/// <returns>The first instance of RDPhoneDoc.</returns>
		public bool GetFirstPhone( out RDPhoneDoc doc )
		{
			// A fresh wrapper is filled by the lookup; when no phone child exists it is discarded
			// and null is returned through the out parameter.
			RDPhoneDoc inst = new RDPhoneDoc();

			if( GetFirstChildCheckTag( inst ) )
			{
				doc = inst;
				return true;
			}

			doc = null;
			return false;
		}
		#region GetNextRDPhoneDoc
		/// <summary>
		/// Gets the next RDPhoneDoc in this container, given the
		/// current RDPhoneDoc.
		/// </summary>
		/// <param name="doc">The current RDPhoneDoc.</param>
		/// <param name="nextDoc">The next RDPhoneDoc.</param>
		/// <returns>The next instance of RDPhoneDoc.</returns>
		public bool GetNextPhone( RDPhoneDoc doc, out RDPhoneDoc nextDoc )
		{
			RDPhoneDoc inst = new RDPhoneDoc();

			if( GetNextChildCheckTag( doc, inst ) )
			{
				nextDoc = inst;
				return true;
			}

			nextDoc = null;
			return false;
		}
		/// <summary>
		/// Advances doc in place; when there is no next phone doc becomes null and the method
		/// returns false, which ends a do/while walk.
		/// </summary>
		public bool GetNextPhone( ref RDPhoneDoc doc )
		{
			return GetNextPhone( doc, out doc );
		}
		#endregion GetNextRDPhoneDoc

		//This will check the primary phone number and select it if it's the only one.
		private void CheckPrimaryPhone()
		{
			// Only a count of exactly 1 forces the primary flag; with two or more phones, having
			// none primary is left as it is.
			if (Count == 1)
			{
				RDPhoneDoc doc;
				// ReSharper disable once UnusedVariable
				bool gotPhone = GetFirstPhone( out doc );
				// GetFirstPhone succeeds whenever Count is 1, so doc is not null here.
				if( !doc.Primary )
					doc.Primary = true;
			}
		}
	}
}
// ReSharper restore CSharpWarnings::CS1591
