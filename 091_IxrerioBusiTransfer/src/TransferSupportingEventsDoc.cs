/*
 * Groups a transfer's supporting events under a SUPP_EVENTS element in three lists, LAB, MAT and
 * EQU, each created on first access and then cached. Events taken from a project or from another
 * container are routed to a list by division, with H going into the labor list. The list's Add
 * assigns a new ID or reuses an existing one, and that ID is returned.
 */
using Ixrerio.Data;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Core.Sys;

namespace Ixrerio.Busi.Transfer
	{
	[ClassCertified(NoMonetaryCalculations=true)]
	public partial class TransferSupportingEventsDoc : XactDoc
		{
		public TransferSupportingEventsDoc()
			: base(TAG_ID)
			{
			}

		public TransferSupportingEventsDoc(TransferSupportingEventsDoc peer)
			: base(peer)
			{
			}

        public TransferSupportingEventsDoc(XactDoc parent)
            : base(parent, TAG_ID)
            {
            }

		protected override XMLTag EleTag
			{
			get { return TAG_ID; }
			}

		public TransferSupportingEventListDoc LaborSupportingEvents
			{
			get
				{
				if (_labSuppEvents == null)
					_labSuppEvents = new TransferSupportingEventListDoc(this, XMLTagStrings.GetTag("LAB"));
				return _labSuppEvents;
				}
			// Setting copies the peer's content into the cached list through Assign rather than
			// replacing the list object.
			set { LaborSupportingEvents.Assign(value); }
			}
		private TransferSupportingEventListDoc _labSuppEvents = null;
		
		public TransferSupportingEventListDoc MaterialSupportingEvents
			{
			get
				{
				if (_matSuppEvents == null)
					_matSuppEvents = new TransferSupportingEventListDoc(this, XMLTagStrings.GetTag("MAT"));
				return _matSuppEvents;
				}
			set { MaterialSupportingEvents.Assign(value); }
			}
		private TransferSupportingEventListDoc _matSuppEvents = null;

		public TransferSupportingEventListDoc EquipmentSupportingEvents
			{
			get
				{
				if (_equSuppEvents == null)
					_equSuppEvents = new TransferSupportingEventListDoc(this, XMLTagStrings.GetTag("EQU"));
				return _equSuppEvents;
				}
			set { EquipmentSupportingEvents.Assign(value); }
			}
		private TransferSupportingEventListDoc _equSuppEvents = null;

		public void Assign(TransferSupportingEventsDoc peer)
			{
			base.Assign(peer);
			}

		/// <summary>
		/// Drops the cached lists so that the next property access wraps the current elements anew.
		/// </summary>
		protected override void DestroySubElements()
			{
			_labSuppEvents = null;
			_matSuppEvents = null;
			_equSuppEvents = null;
			}

		/// <summary>
		/// Children are removed before the caches are cleared, so no cached list keeps pointing at
		/// removed elements.
		/// </summary>
		public void ZapEmpty()
			{
			RemoveAllChildren();
			DestroySubElements();
			}

		/// <summary>
		/// Copies the event and clears its ID so that the target list can match it against an equal
		/// event and otherwise give it an ID from this container; null gives -1.
		/// </summary>
		public int AddFromOtherContainer(TransferSupportingEventDoc spt)
			{
			if (spt == null)
				return -1;
			TransferSupportingEventDoc newSpt = new TransferSupportingEventDoc(spt);
			newSpt.SetID(0);
			return AddTransferSupportingEvent(newSpt);
			}
		
		/// <summary>
		/// Returns 0 when sptRef is 0, -1 when the project has no such event or the division is not
		/// M, L, H or E, and otherwise the list's ID.
		/// </summary>
		public int Add(ProjectDoc projDoc, int sptRef)
			{
			if (sptRef == 0)
				return 0;
			SuppEventDoc suppEvent;
			if (!projDoc.Get(sptRef, out suppEvent))
				return -1;
			TransferSupportingEventDoc tSpt = TransferSupportingEventDoc.GetFromProj(suppEvent);
			if (tSpt == null)
				return -1;
			return AddTransferSupportingEvent(tSpt);
			}

		internal int AddTransferSupportingEvent(TransferSupportingEventDoc tSpt)
			{
			string div = tSpt.Div;
			if (div == "M")
				return MaterialSupportingEvents.Add(tSpt);
			if (div == "L" || div == "H")
				return LaborSupportingEvents.Add(tSpt);
			if (div == "E")
				return EquipmentSupportingEvents.Add(tSpt);
			return -1;
			}
		
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SUPP_EVENTS");
		}
	}
