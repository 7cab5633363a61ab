/*
 * Wraps an XML element holding a list of company entries and answers two lookups over it: the cat,
 * sel and desc strings for an item type under a named company, and the companies whose allowed
 * types match a type. The list is reached only through Companies, which builds a
 * JewelryDataCompaniesDoc with this document as parent on first use. Both lookups walk it with
 * GetFirst, then repeated GetNext calls that each hand back a newly allocated company doc.
 */
using System;
using System.Collections.Generic;

using Core.Sys;

namespace Core.Data
{
	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryDataDoc : XactDoc
	{
        public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("JEWELRY_DATA");
		/// <summary>
		/// Cached companies wrapper; it is null until Companies is first read or set, and
		/// DestroySubElements resets it to null.
		/// </summary>
		JewelryDataCompaniesDoc _jewelryDataCompanies;

		public JewelryDataDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryDataDoc(JewelryDataDoc peer)
			: base(peer)
		{
		}

		public JewelryDataDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(JewelryDataDoc peer)
		{
			base.Assign(peer);
		}

		public JewelryDataCompaniesDoc Companies
		{
			get
			{
				if (_jewelryDataCompanies == null)
                {
                    _jewelryDataCompanies = new JewelryDataCompaniesDoc(this);
                }
				return _jewelryDataCompanies;
			}
			set
			{
				if (_jewelryDataCompanies == null)
                {
                    _jewelryDataCompanies = new JewelryDataCompaniesDoc(this);
                }
                // The incoming doc goes to Assign on the cached wrapper instead of replacing the
                // field, so the wrapper created with this document as parent stays in place.
                _jewelryDataCompanies.Assign(value);
			}
		}

        /// <summary>
        /// Returns the result from the first company whose Name equals company under a
        /// case-sensitive String.Compare. Later companies with the same name are never checked,
        /// even when the first one reports false.
        /// </summary>
        public bool GetCatSelDescForItemType(string company, string itemType, out string cat, out string sel, out string desc)
        {
            JewelryDataCompanyDoc companyDoc = new JewelryDataCompanyDoc();

            if (Companies.GetFirst(companyDoc))
            {
                do
                {
                    if (String.Compare(companyDoc.Name, company) == 0)
                    {
                        return companyDoc.GetCatSelDescForItemType(itemType, out cat, out sel, out desc);
                    }
                }
                while (Companies.GetNext(companyDoc, out companyDoc));
            }

            // Reached when the list is empty or no name matched; the out values must still be
            // assigned, so all three become empty strings.
            cat = "";
            sel = "";
            desc = "";
            return false;
        }

        public List<JewelryDataCompanyDoc> GetJewelryDataCompanyDocsForCompanyType(string xaCompanyType, CompanyTypeEnum companyType) 
        {
            return Companies.GetJewelryDataCompanyDocsForCompanyType(xaCompanyType, companyType);
        }

		protected override void DestroySubElements()
		{
			_jewelryDataCompanies = null;
		}
	}

	[ClassCertified
	(
		NoMonetaryCalculations = true
	)]
	public class JewelryDataCompaniesDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMPANIES");
		public JewelryDataCompaniesDoc()
			: base(TAG_NAME)
		{
		}

		public JewelryDataCompaniesDoc(JewelryDataCompaniesDoc peer)
			: base(peer)
		{
		}

		public JewelryDataCompaniesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(JewelryDataCompaniesDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(JewelryDataCompanyDoc doc)
		{
			this.AppendChild(doc);
		}

		public void Remove(JewelryDataCompanyDoc doc)
		{
			this.RemoveChild(doc, null);
		}

		public bool GetFirst(JewelryDataCompanyDoc doc)
		{
			return GetFirstChild(doc);
		}

		/// <summary>
		/// Allocates a new company doc on each call, so a loop that advances through the out value
		/// never reuses the previous object; nextDoc is null once no sibling follows.
		/// </summary>
		public bool GetNext(JewelryDataCompanyDoc doc, out JewelryDataCompanyDoc nextDoc)
		{
			JewelryDataCompanyDoc peer = new JewelryDataCompanyDoc();

			if (GetNextChild(doc, peer))
			{
				nextDoc = peer;
				return true;
			}

			nextDoc = null;
			return false;
		}

        /// <summary>
        /// A company is added once for each entry in AllowedCompanyTypes that matches, either as
        /// text equal to xaCompanyType or as the integer value of companyType. For example, types
        /// {3, 5} with xaCompanyType "3" and a companyType of value 5 add that company twice. An
        /// empty list is returned when nothing matches.
        /// </summary>
        public List<JewelryDataCompanyDoc> GetJewelryDataCompanyDocsForCompanyType(string xaCompanyType, CompanyTypeEnum companyType) 
        {
            List<JewelryDataCompanyDoc> jewelryDataCompanyDocs = new List<JewelryDataCompanyDoc>();
            JewelryDataCompanyDoc companyDoc = new JewelryDataCompanyDoc();

            if (GetFirst(companyDoc))
            {
                do
                {
                    int[] types = companyDoc.AllowedCompanyTypes;

                    foreach (int type in types)
                    {
                        if (String.Compare(type.ToString(), xaCompanyType) == 0 
                            || type == (int) companyType)
                        {
                            jewelryDataCompanyDocs.Add(companyDoc);
                        }
                    }
                }
                while (GetNext(companyDoc, out companyDoc));
            }

            return jewelryDataCompanyDocs;
        }

        public int Count
		{
			get
			{
				return GetChildCount();
			}
		}
	}
}
