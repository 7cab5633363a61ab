/*
 * Keeps one division's supporting events as child elements in ascending ordinal order of Code and
 * hands out their IDs. Add walks that order and either finds an identical event with the same code
 * and returns its ID, or finds the place to insert. New IDs come from IncrementLastUsedID on the
 * TransferContainerDoc held in CustomData, which must be set before any add. AddLabor, AddMaterial
 * and AddEquipment first read the event from a price list, and Get(string) relies on the same
 * order to stop early.
 */
using System;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Core.Sys;

namespace Ixrerio.Busi.Transfer
	{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class TransferSupportingEventListDoc : XactDoc
		{
		protected TransferSupportingEventListDoc(XMLTag tag)
			: base(tag)
			{
			}

		public TransferSupportingEventListDoc(TransferSupportingEventListDoc peer)
			: base(peer)
			{
			}

		public TransferSupportingEventListDoc(XactDoc parent, XMLTag tag)
			: base(parent, tag)
			{
			}

		public int Count
			{
			get { return GetChildCount(); }
			}

		public void Assign(TransferSupportingEventListDoc peer)
			{
			base.Assign(peer);
			}

		/// <summary>
		/// Example: with codes A and C stored, adding B compares below A and the scan goes on, then
		/// above C, so B gets the next container ID and goes before C. Adding an event equal to the
		/// stored A returns A's ID and uses no new ID. An equal code with different content does
		/// not stop the scan, so the new event lands after every event with that code.
		/// </summary>
		public int Add(TransferSupportingEventDoc newDoc)
			{
			int id;
			TransferSupportingEventDoc oldDoc = new TransferSupportingEventDoc();
			string code = newDoc.Code;
			int j;
			if (GetFirstChild(oldDoc))
				do
					{
					j = String.CompareOrdinal(oldDoc.Code, code);
					if (j == 0)
						{
						// The copy's ID is zeroed so that it can match a new event whose ID is 0,
						// as AddFromOtherContainer sets it.
						TransferSupportingEventDoc compOldDoc = new TransferSupportingEventDoc(oldDoc);
						compOldDoc.SetID(0);
						if (newDoc.Equals(compOldDoc))
							return oldDoc.ID;
						}
					else if (j > 0)
						{
						// The cast throws if CustomData is not a TransferContainerDoc.
						id = ((TransferContainerDoc)CustomData).IncrementLastUsedID();
						newDoc.SetID(id);
						AddChildBefore(oldDoc, newDoc);
						return id;
						}
					} while (GetNextChild(oldDoc, oldDoc));
			id = ((TransferContainerDoc)CustomData).IncrementLastUsedID();
			newDoc.SetID(id);
			AppendChild(newDoc);
			return id;
			}

		/// <summary>
		/// Returns 0, meaning no event, for a null or empty code or a code the price list lacks;
		/// otherwise returns the ID from Add.
		/// </summary>
		public int AddLabor(PriceList pl, string code)
			{
			if (String.IsNullOrEmpty(code))
				return 0;
			LaborSupportingEventDoc plSpt;
			if (!pl.GetLaborSupportingEvent(code, out plSpt))
				return 0;
			return Add(TransferSupportingEventDoc.GetFromPL(plSpt));
			}
		
		public int AddMaterial(PriceList pl, string code)
			{
			if (String.IsNullOrEmpty(code))
				return 0;
			MaterialSupportingEventDoc plSpt;
			if (!pl.GetMaterialSupportingEvent(code, out plSpt))
				return 0;
			return Add(TransferSupportingEventDoc.GetFromPL(plSpt));
			}
		
		public int AddEquipment(PriceList pl, string code)
			{
			if (String.IsNullOrEmpty(code))
				return 0;
			EquipmentSupportingEventDoc plSpt;
			if (!pl.GetEquipmentSupportingEvent(code, out plSpt))
				return 0;
			return Add(TransferSupportingEventDoc.GetFromPL(plSpt));
			}
		
		/// <summary>
		/// Appends with a fresh ID, skipping the code ordering and the duplicate check that Add
		/// keeps.
		/// </summary>
		protected int AddAtEnd(TransferSupportingEventDoc newDoc)
			{
			int id = ((TransferContainerDoc)CustomData).IncrementLastUsedID();
			newDoc.SetID(id);
			AppendChild(newDoc);
			return id;
			}

		/// <summary>
		/// Scans in code order and stops at the first greater code, setting doc to null there. When
		/// the scan runs off the end, doc is left on the last child, so only the return value tells
		/// whether it matched.
		/// </summary>
		internal bool Get(string code, out TransferSupportingEventDoc doc)
			{
			doc = new TransferSupportingEventDoc();
			if (GetFirstChild(doc))
				do
					{
					int i = String.CompareOrdinal(doc.Code, code);
					if (i == 0)
						return true;
					if (i > 0)
						{
						doc = null;
						return false;
						}
					}
				while (GetNextChild(doc, doc));
			return false;
			}

		public bool Get(int n, TransferSupportingEventDoc doc)
			{
			return GetNthChild(n, doc);
			}

		public bool GetFirst(TransferSupportingEventDoc doc)
			{
			return GetFirstChild(doc);
			}

		public bool GetNext(TransferSupportingEventDoc doc, TransferSupportingEventDoc nextDoc)
			{
			return GetNextChild(doc, nextDoc);
			}

		/// <summary>
		/// Moves doc itself on to the next child, the form Get(string) uses.
		/// </summary>
		public bool GetNext(TransferSupportingEventDoc doc)
			{
			return GetNextChild(doc, doc);
			}

		public bool GetPrev(TransferSupportingEventDoc doc, TransferSupportingEventDoc prevDoc)
			{
			return GetPrevChild(doc, prevDoc);
			}

		public bool GetPrev(TransferSupportingEventDoc doc)
			{
			return GetPrevChild(doc, doc);
			}
		}

	}
