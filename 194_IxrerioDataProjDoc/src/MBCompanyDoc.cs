/*
 * Represents one company element. Each property reads or writes one attribute through its tag,
 * with no cached copy, so a value is always fresh from the element. The one child document,
 * MBPhaseLists, is created on first access and kept in a field until DestroySubElements clears it.
 * The company name serves as the key. Compare checks five identifying attributes in a fixed order.
 * GetMBCompanies reaches the enclosing MBCompaniesDoc through the parent link.
 */
using System;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Data.ProjDoc
{
	// the class for the Master Builder (TurboBuild) project's companies document.
	[ClassCertified(NoMonetaryCalculations = true)]
	public class MBCompanyDoc
		: XactDocContained
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("mbCompany");
		internal static readonly XMLTag ATTR_BASE_COST_CODE = XMLTagStrings.GetTag("mbCostCode");
		internal static readonly XMLTag ATTR_USE_CATEGORIES = XMLTagStrings.GetTag("mbUseCats");
		internal static readonly XMLTag ATTR_COMPANY_NAME = XMLTagStrings.GetTag("mbCompName");
		internal static readonly XMLTag ATTR_DIVISION_ID = XMLTagStrings.GetTag("mbDivisionID");
		internal static readonly XMLTag ATTR_EXEMPT_ID = XMLTagStrings.GetTag("mbExempt");
		internal static readonly XMLTag ATTR_OVERHEAD = XMLTagStrings.GetTag("mbOverhead");
		internal static readonly XMLTag ATTR_PASSWORD = XMLTagStrings.GetTag("mbPasswrd");
		internal static readonly XMLTag ATTR_PROFIT = XMLTagStrings.GetTag("mbProfit");
		internal static readonly XMLTag ATTR_TAX_ID = XMLTagStrings.GetTag("mbTaxid");
		internal static readonly XMLTag ATTR_USER_NAME = XMLTagStrings.GetTag("mbUserName");

		public MBCompanyDoc()
			: base(TAG_NAME)
		{
		}

		public MBCompanyDoc(MBCompanyDoc peer)
			: base(peer)
		{
		}

		protected override void DestroySubElements()
		{
			// Dropping the cached wrapper makes the next MBPhaseLists read build a new one over
			// the current element.
			_mBPhaseLists = null;
		}


		//
		// Unique key of a company is the name of the company
		//
		public override string GetKey()
		{
			// Two companies with the same name produce the same key.
			return CompanyName;
		}

		public string BaseCostCode
		{
			get { return ReadString(ATTR_BASE_COST_CODE); }
			set { Write(ATTR_BASE_COST_CODE, value); }
		}

		public string CompanyName
		{
			get { return ReadString(ATTR_COMPANY_NAME); }
			set
			{
				Write(ATTR_COMPANY_NAME, value);
			}
		}

		public string DivisionID
		{
			get { return ReadString(ATTR_DIVISION_ID); }
			set { Write(ATTR_DIVISION_ID, value); }
		}

		public string ExemptID
		{
			get { return ReadString(ATTR_EXEMPT_ID); }
			set { Write(ATTR_EXEMPT_ID, value); }
		}

		public MBPhaseListsDoc MBPhaseLists
		{
			get
			{
				// The child wrapper is built once and reused by later reads.
				if (_mBPhaseLists == null)
				{
					_mBPhaseLists = new MBPhaseListsDoc(this);
				}
				return _mBPhaseLists;
			}
			set
			{
				// The setter copies the value into the existing child, creating it first if
				// needed, rather than replacing the cached reference.
				MBPhaseLists.Assign(value);
			}
		}
		/// <summary>
		/// Cache for MBPhaseLists; null until the first read and again after DestroySubElements.
		/// </summary>
		MBPhaseListsDoc _mBPhaseLists;

		public double Overhead
		{
			get { return ReadDouble(ATTR_OVERHEAD); }
			set { Write(ATTR_OVERHEAD, value); }
		}

		public string Password
		{
			get { return ReadString(ATTR_PASSWORD); }
			set { Write(ATTR_PASSWORD, value); }
		}

		public double Profit
		{
			get { return ReadDouble(ATTR_PROFIT); }
			set { Write(ATTR_PROFIT, value); }
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public string TaxID
		{
			get { return ReadString(ATTR_TAX_ID); }
			set { Write(ATTR_TAX_ID, value); }
		}

		public string UserName
		{
			get { return ReadString(ATTR_USER_NAME); }
			set { Write(ATTR_USER_NAME, value); }
		}

		public bool UseCategories
		{
			get { return ReadBool(ATTR_USE_CATEGORIES); }
			set { Write(ATTR_USE_CATEGORIES, value); }
		}

		public void Assign(MBCompanyDoc peer)
		{
			base.Assign(peer);
		}

		public int Compare(MBCompanyDoc peer)
		{
			// Convert.ToInt32 on a comparison gives 1 when the values are equal and 0 when they
			// differ. The checks run in order: company name, user name, password, tax ID, exempt
			// ID. The method returns 1 at the first equal field and returns 0 only when all five
			// differ.
			int result = Convert.ToInt32(CompanyName == peer.CompanyName);
			if (result != 0)
			{
				return result;
			}
			result = Convert.ToInt32(UserName == peer.UserName);
			if (result != 0)
			{
				return result;
			}
			result = Convert.ToInt32(Password == peer.Password);
			if (result != 0)
			{
				return result;
			}
			result = Convert.ToInt32(TaxID == peer.TaxID);
			if (result != 0)
			{
				return result;
			}
			result = Convert.ToInt32(ExemptID == peer.ExemptID);
			if (result != 0)
			{
				return result;
			}
			return result;
		}

		public bool GetMBCompanies(MBCompaniesDoc mbCompanies)
		{
			// Loads the parent into mbCompanies. It returns false when there is no parent, or when
			// the parent's tag is not the companies tag, so true means the argument now holds the
			// enclosing companies document.
			if (!GetParent(mbCompanies) || mbCompanies.DocTag != mbCompanies.GetTag())
			{
				return false;
			}
			return true;
		}
	}
}
