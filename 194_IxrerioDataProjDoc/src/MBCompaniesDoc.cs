/*
 * Wraps the element that holds MBCompanyDoc children and keeps a version attribute on it. A new
 * empty document is stamped with the current version. Documents built from a peer or a parent keep
 * whatever version they store. After cloning or assigning, CheckConvert compares the stored
 * version with CURRENT_MB_VERSION. When the stored version is lower, it retags older phase
 * elements through FixPhaseChildrenNames and raises the stored version. This lets later readers
 * find phases under MBPhaseDoc's tag.
 */
using System;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Data.ProjDoc
{
	// container class wrapping MBCompanies
	[ClassCertified(NoMonetaryCalculations = true)]
	public class MBCompaniesDoc
		: XactDocContainer<MBCompanyDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("mbCompanies");
		internal static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("mbVersion");
		public const int CURRENT_MB_VERSION = 2400;

		public MBCompaniesDoc()
			: base(TAG_NAME)
		{
			// Only this constructor writes the version; the peer and parent constructors leave the
			// stored value for CheckConvert to judge.
			Version = CURRENT_MB_VERSION;
		}

		public MBCompaniesDoc(MBCompaniesDoc peer)
			: base(peer)
		{
		}

		public MBCompaniesDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public int Version
		{
			get { return ReadInt(ATTR_VERSION); }
			set { Write(ATTR_VERSION, value); }
		}

		/// <summary>
		/// old versions of this doc did not have
		/// the MBPhaseList objects referenced within 
		/// the MBCompany objects as XACTDOCS.  Convert
		/// old files to bring it up to the new version
		/// </summary>
		protected override bool CheckConvert()
		{
			base.CheckConvert();
			// For example, a stored version of 2300 is retagged and rewritten as 2400, while a
			// stored 2400 is left untouched.
			if (Version < CURRENT_MB_VERSION)
			{
				FixPhaseChildrenNames();
				Version = CURRENT_MB_VERSION;
			}
			return true;
		}

		public new void CloneReferenceFrom(XactDoc peer)
		{
			base.CloneReferenceFrom(peer);
			// Runs after the copy, so a document cloned from an older file is converted before it
			// is used.
			CheckConvert();
		}

		public new void Assign(MBCompaniesDoc peer)
		{
			base.Assign(peer);
			CheckConvert();
		}

		public XMLTag GetTag()
		{
			return EleTag;
		}

		/// <summary>
		/// Walks four levels of the DOM: company, then container, then list, then phase. Any phase
		/// element named "XACTDOC" or "mbPase" is given MBPhaseDoc's tag; all other nodes are left
		/// as they are.
		/// </summary>
		public void FixPhaseChildrenNames()
		{
			var doc = GetDOM();
			var element = doc.HeadElement;

			var company = element.FirstChild;
			while (company != null)
			{
				var lists = company.FirstChild;
				while (lists != null)
				{
					// Only the phase-lists and master-phases containers are searched; other
					// children of a company are skipped.
					if (lists.Tag == MBPhaseListsDoc.TAG_NAME || lists.Tag == MBMastPhasesDoc.TAG_NAME)
					{
						var list = lists.FirstChild;
						while (list != null)
						{
							var ph = list.FirstChild;
							while (ph != null)
							{
								if (ph.Name == "XACTDOC" || ph.Name == "mbPase")
								{
									ph.Tag = MBPhaseDoc.TAG_NAME;
								}
								ph = ph.NextSib;
							}
							list = list.NextSib;
						}
					}
					lists = lists.NextSib;
				}
				company = company.NextSib;
			}
		}
	}
}
