/*
 * Represents the foundation section of a claim document. It holds one description attribute and
 * four child elements, each with its own document class. A child is built on first access with
 * this document as its parent, then cached in a private field. Setters copy into the cached child
 * instead of replacing it, and DestroySubElements empties the cache. The explicit interface
 * members return the same cached children under their interface types.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified( NoMonetaryCalculations = true )]
	public class FoundationDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IFoundationDoc
	{
		/// <summary>
		/// Explicit interface members forward to the public properties. Callers using the interface
		/// therefore get the same cached instances and trigger lazy creation in the same way.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IFoundationOtherDoc Jalterel.Core.Project.ClaimDoc.IFoundationDoc.Other { get { return Other; } }
		Jalterel.Core.Project.ClaimDoc.IFoundationPiersDoc Jalterel.Core.Project.ClaimDoc.IFoundationDoc.Piers { get { return Piers; } }
		Jalterel.Core.Project.ClaimDoc.IFoundationPilesDoc Jalterel.Core.Project.ClaimDoc.IFoundationDoc.Piles { get { return Piles; } }
		Jalterel.Core.Project.ClaimDoc.IFoundationWallsDoc Jalterel.Core.Project.ClaimDoc.IFoundationDoc.Walls { get { return Walls; } }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "FOUNDATION" );

		internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag( "desc" );	// string

		/// <summary>
		/// Child cache; null means the child has not been built since construction or since the
		/// last DestroySubElements.
		/// </summary>
		private FoundationOtherDoc _otherDoc = null;
		private FoundationPiersDoc _piersDoc = null;
		private FoundationPilesDoc _pilesDoc = null;
		private FoundationWallsDoc _wallsDoc = null;
	
		#region > ctor <
		public FoundationDoc()
			: base( FoundationDoc.TAG_NAME )
		{ }
		public FoundationDoc( [ NotNull ] FoundationDoc peer )
			: base( peer )
		{ }
		public FoundationDoc( [ NotNull ] XactDoc parent )
			: base( parent, FoundationDoc.TAG_NAME )
		{ }
		#endregion

		/// <summary>
		/// After the references are cleared, the next access to Other, Piers, Piles or Walls builds
		/// a new child from this document instead of returning an earlier object.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._otherDoc = null;
			this._piersDoc = null;
			this._pilesDoc = null;
			this._wallsDoc = null;
		}

		public string Description
		{
			[ SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required, RequiresReview = true ) ]
			get
			{
				return ReadString( FoundationDoc.ATTR_DESC );
			}
			set
			{
				Write( FoundationDoc.ATTR_DESC, value );
			}
		}

		[ NotNull ]
		public FoundationOtherDoc Other
		{
			// The child is created on first read with this document as parent, so the getter never
			// returns null, which matches the NotNull mark.
			[ SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true ) ]
			get
			{
				if ( null == this._otherDoc )
					this._otherDoc = new FoundationOtherDoc( this );

				return this._otherDoc;
			}
			set
			{
				// The setter copies value into the child returned by the getter and does not store
				// value itself. On a fresh document, setting Other first builds the child under
				// this document and then assigns into it.
				Other.Assign( value );
			}
		}

		[ NotNull ]
		public FoundationPiersDoc Piers
		{
			[ SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true ) ]
			get
			{
				if ( null == this._piersDoc )
					this._piersDoc = new FoundationPiersDoc( this );

				return this._piersDoc;
			}
			set
			{
				Piers.Assign( value );
			}
		}

		[ NotNull ]
		public FoundationPilesDoc Piles
		{
			[ SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true ) ]
			get
			{
				if ( null == this._pilesDoc )
					this._pilesDoc = new FoundationPilesDoc( this );

				return this._pilesDoc;
			}
			set
			{
				Piles.Assign( value );
			}
		}

		[ NotNull ]
		public FoundationWallsDoc Walls
		{
			// Same lazy pattern as the other children; Walls maps to the "WALLS" child element.
			[ SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true ) ]
			get
			{
				if ( null == this._wallsDoc )
					this._wallsDoc = new FoundationWallsDoc( this );

				return this._wallsDoc;
			}
			set
			{
				Walls.Assign( value );
			}
		}

		protected override XMLTag EleTag
		{
			get
			{
				return FoundationDoc.TAG_NAME;
			}
		}
	}
}
