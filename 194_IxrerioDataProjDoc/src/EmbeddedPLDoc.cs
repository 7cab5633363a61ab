/*
 * Wraps an embedded price list as an EMBEDDED_PL element with a language flag and five lazily
 * built child sections: summary items, components, supporting events, categories and labor
 * minimums. Each section getter builds and caches its child on first use, setters copy a peer into
 * that child through Assign, and DestroySubElements clears the caches so they are rebuilt from the
 * element.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class EmbeddedPLDoc : XactDoc
	{
		/// <summary>
		/// Caches for the section getters below; each stays null until first access.
		/// </summary>
		private SumItemsDoc _sumItems = null;

		private ComponentsDoc _components = null;

		private SuppEventsDoc _suppEvents = null;

		private CategoriesDoc _categories = null;

		private MinimumsDoc _minimums = null;

		public EmbeddedPLDoc()
			: base(TAG_NAME)
		{
		}

		public EmbeddedPLDoc([NotNull]EmbeddedPLDoc peer)
			: base(peer)
		{
		}

		public EmbeddedPLDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return EmbeddedPLDoc.TAG_NAME; }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EMBEDDED_PL");

		// Named by Ixrerio.Rpt.DataReports (VendorSummaryXml, the code and description translation) and
		// Jalterel.Core.Project's IEmbeddedPLDoc; written on an attribute named after the member, as PLDoc's.
		private static readonly XMLTag ATTR_NON_ENGLISH_BASED = XMLTagStrings.GetTag("nonEnglishBased");

		/// <summary>
		/// Whether the embedded price list is based on a language other than English.
		/// </summary>
		public bool NonEnglishBased
		{
			// Read and written with plain ReadBool and Write, with no empty-is-significant
			// handling.
			get { return this.ReadBool(ATTR_NON_ENGLISH_BASED); }
			set { this.Write(ATTR_NON_ENGLISH_BASED, value); }
		}

		public void Assign([NotNull]EmbeddedPLDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Clears every cache, so later section accesses wrap the element afresh instead of
		/// returning stale objects.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._sumItems = null;
			this._components = null;
			this._suppEvents = null;
			this._categories = null;
			this._minimums = null;
		}


		[NotNull]
		public SumItemsDoc SumItems
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				// First access builds the child against this parent; later accesses return the
				// same instance.
				if (this._sumItems == null)
					this._sumItems = new SumItemsDoc(this);
				return this._sumItems;
			}

			set
			{
				// Goes through the getter, so an uncached section is created first and then takes
				// the peer's content.
				this.SumItems.Assign(value);
			}
		}

		[NotNull]
		public ComponentsDoc Components
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				if (this._components == null)
					this._components = new ComponentsDoc(this);
				return this._components;
			}

			set
			{
				this.Components.Assign(value);
			}
		}

		[NotNull]
		public SuppEventsDoc SupportingEvents
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				if (this._suppEvents == null)
					this._suppEvents = new SuppEventsDoc(this);
				return this._suppEvents;
			}

			set
			{
				this.SupportingEvents.Assign(value);
			}
		}

		[NotNull]
		public CategoriesDoc Categories
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get
			{
				if (this._categories == null)
					this._categories = new CategoriesDoc(this);
				return this._categories;
			}

			set
			{
				this.Categories.Assign(value);
			}
		}

		/// <summary>
		/// ADDED:5-17-12 103484 pt8918
		/// Added doc storage for new labor minimums in both the price list and project.
		/// </summary>
		[NotNull]
		public MinimumsDoc Minimums
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, Documentation = "ADDED:5-17-12 jqz 103484 pt8918 Added doc storage for new labor minimums in both the price list and project.")]
			get
			{
				// Same lazy build-and-cache as the other sections, written with a null-coalescing
				// assignment.
				return this._minimums ?? (this._minimums = new MinimumsDoc(this));
			}

			set
			{
				this.Minimums.Assign(value);
			}
		}

		/// <summary>
		/// Empties four sections by assigning a newly constructed, empty doc into each; Minimums
		/// and NonEnglishBased are left as they are.
		/// </summary>
		public void RemoveAllLineItems()
		{
			SumItemsDoc sumItemsDoc = new SumItemsDoc();
			this.SumItems = sumItemsDoc;

			ComponentsDoc componentsDoc = new ComponentsDoc();
			this.Components = componentsDoc;

			SuppEventsDoc suppEventsDoc = new SuppEventsDoc();
			this.SupportingEvents = suppEventsDoc;

			CategoriesDoc categoriesDoc = new CategoriesDoc();
			this.Categories = categoriesDoc;
		}
	}
}
