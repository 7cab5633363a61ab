/*
 * Models licensing as a Licenses element holding License children, one per application for entries
 * that arrive through Add. Lookups walk the children with GetFirst and GetNext, each step filling
 * a new LicenseDoc from the next child, and LicenseDoc refuses allowed or reconciled counts
 * smaller than its assignment list.
 */
using System;
using System.Linq;
using Core.Sys;

namespace Core.Data
{
	// ------------------------------------------------------------
	// Container for all the license information
	public class LicensesDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Licenses");

		public LicensesDoc() : base(TAG_ID) { }
		public LicensesDoc(LicensesDoc peer) : base(peer) { }
		public LicensesDoc(XactDoc parent) : base(parent, TAG_ID) { }

		protected override XMLTag EleTag	{ get { return TAG_ID; } }

		public int Count { get { return GetChildCount(); } }

		public void Assign(LicensesDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(LicenseDoc doc)
		{
			Remove(doc.Application);						// no duplicates for this application
			AppendChild(doc);
		}

		public void Remove(ApplicationEnum app)
		{
			LicenseDoc doc;
			if (Get(app, out doc))
				Remove(doc);
		}

		public void Remove(LicenseDoc doc)
		{
			RemoveChild(doc, null);
		}

		/// <summary>
		/// Linear scan from the first child; with no match doc ends as null, since a failing
		/// GetFirst or GetNext sets it to null.
		/// </summary>
		public bool Get(ApplicationEnum app, out LicenseDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					if (doc.Application == app) return true;
				}
				while (GetNext(ref doc));
			}
			return false;
		}

		public LicenseDoc this[int n]
		{
			get
			{
				LicenseDoc doc = new LicenseDoc();
				// Returns null when GetNthChild finds no child at n.
				if (GetNthChild(n, doc)) return doc;
				return null;
			}
		}

		public bool GetFirst(out LicenseDoc doc)
		{
			// Each call fills a fresh LicenseDoc, so repeated calls return separate objects.
			LicenseDoc newDoc = new LicenseDoc();
			if (GetFirstChild(newDoc))
			{
				doc = newDoc;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext(LicenseDoc doc, out LicenseDoc nextDoc)
		{
			LicenseDoc newDoc = new LicenseDoc();
			if (GetNextChild(doc, newDoc))
			{
				nextDoc = newDoc;
				return true;
			}
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// The same variable is input and output, so the caller's reference moves to the next
		/// sibling or becomes null at the end.
		/// </summary>
		public bool GetNext(ref LicenseDoc doc) { return GetNext(doc, out doc); }

		public bool GetPrev(LicenseDoc doc, out LicenseDoc prevDoc)
		{
			LicenseDoc newDoc = new LicenseDoc();
			if (GetPrevChild(doc, newDoc))
			{
				prevDoc = newDoc;
				return true;
			}
			prevDoc = null;
			return false;
		}

		public bool GetPrev(ref LicenseDoc doc) { return GetPrev(doc, out doc); }
	}

	// ------------------------------------------------------------
	// Licensing information for a single application
	public class LicenseDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("License");

		private static readonly XMLTag ATTR_APP_NAME = XMLTagStrings.GetTag("app_name");
		private static readonly XMLTag ATTR_ALLOWED  = XMLTagStrings.GetTag("allowed");
		private static readonly XMLTag ATTR_RECONCILED  = XMLTagStrings.GetTag("reconciled");

		public LicenseDoc() : base(TAG_ID) { }
		public LicenseDoc(LicenseDoc peer) : base(peer) { }
		public LicenseDoc(XactDoc parent) : base(parent, TAG_ID) { }

		protected override XMLTag EleTag	{ get { return TAG_ID; } }

		public ApplicationEnum Application { 
			get 
			{ 
				// The application is stored as its data name string and converted through
				// ApplicationData in both directions.
				return ApplicationData.DataNameToApplication(ReadString(ATTR_APP_NAME));
			}

			set
			{
				Write(ATTR_APP_NAME, ApplicationData.ApplicationToDataName(value));
			}
		}

		public LicenseCount Allowed
		{
			get
			{
				return new LicenseCount(ReadInt(ATTR_ALLOWED));
			}
		}

		public bool SetAllowed(LicenseCount allowed)
		{
			// A limited count below the number of assignments is refused without writing; with 5
			// assignments, SetAllowed of 3 returns false, while an unlimited count is accepted, so
			// callers trim assignments first.
			if (!allowed.IsUnlimited && allowed.Value < LicenseAssignments.Count)
			{
				// Need to remove items
				return false;
			}
			
			Write(ATTR_ALLOWED, allowed.Value);

			return true;
		}

		public LicenseCount Reconciled
		{
			get
			{
				return new LicenseCount(ReadInt(ATTR_RECONCILED));
			}
		}

		public bool SetReconciled(LicenseCount reconciled)
		{
			// Reconciled follows the same rule against the assignment count as Allowed.
			if (!reconciled.IsUnlimited && reconciled.Value < LicenseAssignments.Count)
			{
				// Need to remove items
				return false;
			}

			Write(ATTR_RECONCILED, reconciled.Value);

			return true;
		}

		private LicenseAssignmentsDoc _licenseAssignments;

		public LicenseAssignmentsDoc LicenseAssignments
		{
			get 
			{
				// Created on first access with this license as parent; DestroySubElements clears
				// it and the next access rebuilds it.
				if (_licenseAssignments == null)
				{
					_licenseAssignments = new LicenseAssignmentsDoc(this);
				}

				return _licenseAssignments; 
			}
			set 
			{ 
				if (_licenseAssignments == null)
				{
					_licenseAssignments = new LicenseAssignmentsDoc(this);
				}

				// Copies value into the existing child instead of replacing the reference.
				_licenseAssignments.Assign(value); 
			}
		}

		public void Assign(LicenseDoc peer)
		{
			base.Assign(peer);
		}

		protected override void DestroySubElements()
		{
			_licenseAssignments = null;
		}
	}
}
