/*
 * Abstract base for rough-draft documents that exposes four child sections; each section wrapper
 * is created on first access with this document as parent and cached in a field.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public abstract class BaseRoughDraftDoc : XactDoc
	{
		#region members
		private RDHeaderDoc _header;
		private RDCoversheetDoc _coversheet;
		private RDLIDDoc _lid;
		private RDPayTrackTotals _payTrackTotals;
		#endregion

		#region constructors
		protected BaseRoughDraftDoc(XMLTag tag)
			: base(tag) { }

		protected BaseRoughDraftDoc(BaseRoughDraftDoc peer)
			: base(peer) { }

		protected BaseRoughDraftDoc(XactDoc parent, XMLTag tag)
			: base(parent, tag) { }
		#endregion

		#region properties
		public RDHeaderDoc Header
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_header == null)
					_header = new RDHeaderDoc(this);
				return _header;
			}
			// Setters copy the given document into the existing child via Assign instead of
			// replacing the cached wrapper.
			set { Header.Assign(value); }
		}

		public RDCoversheetDoc Coversheet
		{
			// Coversheet is excluded from the generated schema, unlike the other three sections.
			[SchemaMethod(ExcludeFromSchema=true)]
			get
			{
				if (_coversheet == null)
					_coversheet = new RDCoversheetDoc(this);
				return _coversheet;
			}
			set { Coversheet.Assign(value); }
		}

		public RDLIDDoc LineItemDetail
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_lid == null)
					_lid = new RDLIDDoc(this);
				return _lid;
			}
			set { LineItemDetail.Assign(value); }
		}

		public RDPayTrackTotals PayTrackTotals
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
			get
			{
				if (_payTrackTotals == null)
					_payTrackTotals = new RDPayTrackTotals(this);
				return _payTrackTotals;
			}
			set { PayTrackTotals.Assign(value); }
		}
		#endregion

		/// <summary>
		/// Drops the cached wrappers so the next property access builds new ones, then lets the
		/// base class clear its own state.
		/// </summary>
		protected override void DestroySubElements()
		{
			_header = null;
			_coversheet = null;
			_lid = null;
			_payTrackTotals = null;

			base.DestroySubElements();
		}
	}
}
