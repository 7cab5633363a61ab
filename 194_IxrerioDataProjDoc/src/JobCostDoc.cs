/*
 * Models the root JOB_COST document, which owns a generic rough draft and a report totals child,
 * each created lazily on first access and cached in a field. Only the default constructor stamps
 * the fixed xmlns attribute; the copy and parent constructors do not write it.
 */
using System;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class JobCostDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("JOB_COST");
		private static readonly XMLTag ATTR_XMLNS = XMLTagStrings.GetTag("xmlns");
		private const string VALUE_XMLNS = "http://fendanex.com/job_cost.xsd";
		private GenericRoughDraftDoc _genRoughDraft;
		private ReportTotalsDoc _reportTotals;


		#region Constructors
		public JobCostDoc()
			: base(TAG_NAME)
		{
			Write(ATTR_XMLNS, VALUE_XMLNS);
		}

		public JobCostDoc( JobCostDoc peer )
			: base( peer )
		{
		}

		public JobCostDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}
		#endregion
		// sub-elements

		#region XactDocContained Methods

		#region Sub Elements
		public GenericRoughDraftDoc GenericRoughDraft
		{
			get
			{
				if( _genRoughDraft == null )
				{
					// Built with this as parent so the child sits under this element; later reads
					// return the cached wrapper.
					_genRoughDraft = new GenericRoughDraftDoc( this );
				}
				return _genRoughDraft;
			}
			// Assigning goes through the getter and Assign, so the cached child takes on the value
			// instead of being replaced.
			set { GenericRoughDraft.Assign( value ); }
		}

		public ReportTotalsDoc ReportTotals
		{
			[SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
			get
			{
				if( _reportTotals == null )
				{
					_reportTotals = new ReportTotalsDoc( this );
				}
				return _reportTotals;
			}
			set { ReportTotals.Assign( value ); }
		}
		#endregion

		#region XactDoc

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(JobCostDoc peer)
		{
			base.Assign( peer );
		}

		protected override void DestroySubElements()
		{
			// Dropping the cached wrappers before the base call makes the next getter call build a
			// new one.
			_genRoughDraft = null;
			_reportTotals = null;
			base.DestroySubElements();
		}
		#endregion

		
		// methods
		public void CleanupEmptyChildren()
		{
			RemoveEmpties();
		}
		#endregion

	}
}
