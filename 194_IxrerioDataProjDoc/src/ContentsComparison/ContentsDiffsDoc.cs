/*
 * Groups five optional child sections under a CONTENTS_DIFFS element: description changes, price
 * changes, depreciation changes, adds and deletes. Each child wrapper is created lazily on its
 * first read, with this document as its parent, and then cached in a private field. Setters never
 * replace the cached reference; they copy the incoming document's contents into the existing child
 * with Assign. DestroySubElements clears all five cached references, so the next read builds a
 * fresh wrapper.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;


namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContentsDiffsDoc : XactDoc
	{
		#region Tags
		//  Tags
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTENTS_DIFFS");
		#endregion


		#region Constructors
		//  Constructors
		public ContentsDiffsDoc() : base(TAG_NAME) { }
		public ContentsDiffsDoc([NotNull] ContentsDiffsDoc peer) : base(peer) { }
		public ContentsDiffsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion

		#region Description Changes Document
		//  Description Changes Document
		private DescriptionChangesDoc _descriptions;

		public DescriptionChangesDoc DescriptionChanges
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne)]
			get
			{
				// The first read constructs the child under this document and caches it, and later
				// reads return that same instance.
				return _descriptions ?? (_descriptions = new DescriptionChangesDoc(this));
			}
			set
			{
				// Goes through the getter, so assigning first creates the child if needed and then
				// copies value into it. The field keeps pointing at the original wrapper.
				this.DescriptionChanges.Assign(value);
			}
		}
		#endregion

		#region Price Changes Document
		//  Price Changes Document
		private PriceChangesDoc _prices;

		public PriceChangesDoc PriceChanges
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne)]
			get
			{
				return _prices ?? (_prices = new PriceChangesDoc(this));
			}
			set
			{
				this.PriceChanges.Assign(value);
			}
		}
		#endregion

		#region Depreciation Changes Document
		//  Depreciation Changes Document
		private DepreciationChangesDoc _depreciations;

		public DepreciationChangesDoc DepreciationChanges
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne)]
			get
			{
				return _depreciations ?? (_depreciations = new DepreciationChangesDoc(this));
			}
			set
			{
				this.DepreciationChanges.Assign(value);
			}
		}
		#endregion

		#region Adds Document
		//  Adds Document
		private AddsDoc _adds;

		public AddsDoc Adds
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne)]
			get
			{
				return _adds ?? (_adds = new AddsDoc(this));
			}
			set
			{
				this.Adds.Assign(value);
			}
		}
		#endregion

		#region Deletes Document
		//  Deletes Document
		private DeletesDoc _deletes;

		public DeletesDoc Deletes
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne)]
			get
			{
				return _deletes ?? (_deletes = new DeletesDoc(this));
			}
			set
			{
				this.Deletes.Assign(value);
			}
		}
		#endregion

		#region Destroy
		//  Destroy
		protected override void DestroySubElements()
		{
			// Only the cached wrapper references are cleared here; each getter rebuilds its child
			// on the next access.
			_descriptions = null;
			_prices = null;
			_depreciations = null;
			_adds = null;
			_deletes = null;
		}
		#endregion
	}
}
