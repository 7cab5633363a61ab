/*
 * Queries the accounting company file reached through QBCom and turns the XML responses into
 * simple objects and DataTable rows. Each query in QBXm8Com sends a request through QBQuery into a
 * new Document. It then finds the matching "...Rs" or "...Ret" element and reads its children by
 * walking the sibling chain. The base class's _version chooses between the TaxCodeQuery and
 * SalesTaxCodeQuery names. The same class also reads price-list categories and phase lists from
 * the estimating tables into CatData and PhaseData lists.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Data;

using Core.Data.ThirdPartyApps;
using Ixrerio.Data.Res;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;
using Core.Interface.ITables;

namespace Ixrerio.Busi.ThirdParty
	{
	/// <summary>
	/// One price-list category as code and description, built by GetXM8Categories; both fields
	/// start as "" so the getters never return null unless set to null.
	/// </summary>
	public class CatData
		{
		private string		_cat = "";
		private string		_desc = "";
		public CatData() { }
		public CatData(string szCat, string szDesc)
			{
			_cat = szCat;
			_desc = szDesc;
			}
		public string CAT
			{
			get { return _cat; }
			set { _cat = value; }
			}
		public string DESC
			{
			get { return _desc; }
			set { _desc = value; }
			}
		}

	/// <summary>
	/// One phase number and description, built by GetXM8Phases; ID is -1 until set.
	/// </summary>
	public class PhaseData
		{
		private int _id = -1;
		private string _desc = "";
		public PhaseData() { }
		public PhaseData(int phaseID, string desc)
			{
			_id = phaseID;
			_desc = desc;
			}
		public int ID
			{
			get { return _id; }
			set { _id = value; }
			}
		public string DESC
			{
			get { return _desc; }
			set { _desc = value; }
			}
		}

	/// <summary>
	/// One customer or job entry from a CustomerQuery response; ToString gives the name indented by
	/// its depth for display in a list.
	/// </summary>
	public class QBListObject
		{
		public string		ObjectID = "";
		public string		FullName = "";
		public string		Name = "";
		public int			Sublevel = -1;
		public bool			IndentSublevels = true;
		public int			IndentSpaces = 2;

		public QBListObject(string id, string fullName, string name)
			{
			ObjectID = id;
			FullName = fullName;
			Name = name;
			}

		/// <summary>
		/// Sublevel text that isn't a valid integer, such as "", throws inside Convert.ToInt32 and
		/// is caught, which leaves Sublevel at -1.
		/// </summary>
		public QBListObject(string id, string fullName, string name, string sublevel)
			{
			ObjectID = id;
			FullName = fullName;
			Name = name;

			try
				{
				Sublevel = System.Convert.ToInt32(sublevel);
				}
			catch
				{
				Sublevel = -1;
				}
			}

		public override string ToString()
			{
			if (Name == null)
				return "";
			// Example: Sublevel 3 with IndentSpaces 2 prefixes (3 - 1) * 2 = 4 spaces. Sublevel 0,
			// 1 or -1 shows the name without indentation.
			if (IndentSublevels && Sublevel > 1 && IndentSpaces > 0)
				return new string(' ', (Sublevel - 1) * IndentSpaces) + Name;
			return Name;
			}
		}

	public class QBXm8Com : QBCom
		{
		/// <summary>
		/// Used only to create the filter elements handed to QBQuery; the responses go into
		/// separate Documents.
		/// </summary>
		protected Document _xmlDoc;

		public QBXm8Com(string companyFile) :
			base(companyFile)
			{
			_xmlDoc = new Document();
			}

		public VersionEnum Version
			{
			get
				{
				return _version;
				}
			}

		/// <summary>
		/// On success the AccountQueryRs element is copied out of the response document with
		/// CopyElement. Callers such as GetQBAccounts free that copy with DestroyUnattachedElement
		/// when done. On failure retQueryEle stays null.
		/// </summary>
		public bool QueryGLAccounts(out Element retQueryEle)
			{
			retQueryEle = null;
			bool bResult;
			Document retReq = new Document();
			bResult = QBQuery(null, retReq, "AccountQuery");
			if (bResult)
				{
				string qbRs = "AccountQuery";
				qbRs += "Rs";
				Element qbRsEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag(qbRs), null);
				retQueryEle = retReq.CopyElement(qbRsEle, true);
				}
			return (bResult);
			}

		public bool QueryItems(out Element retQueryEle)
			{
			retQueryEle = null;
			bool bResult;
			Document retReq = new Document();
			bResult = QBQuery(null, retReq, "ItemQuery");
			if (bResult)
				{
				string qbRs = "ItemQuery";
				qbRs += "Rs";
				Element qbRsEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag(qbRs), null);
				retQueryEle = retReq.CopyElement(qbRsEle, true);
				}
			return (bResult);
			}

		/// <summary>
		/// The request name and the response name it looks for must agree, so both are picked from
		/// the same _version test: VERSION_2_0 uses TaxCodeQuery and every other version uses
		/// SalesTaxCodeQuery.
		/// </summary>
		public bool QueryTaxCodes(out Element retQueryEle)
			{
			retQueryEle = null;
			bool bResult;
			Document retReq = new Document();
			bResult = QBQuery(null, retReq, _version == VersionEnum.VERSION_2_0 ? "TaxCodeQuery" : "SalesTaxCodeQuery");
			if (bResult)
				{
				string qbRs = _version == VersionEnum.VERSION_2_0 ? "TaxCodeQuery" : "SalesTaxCodeQuery";
				qbRs += "Rs";
				Element qbRsEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag(qbRs), null);
				retQueryEle = retReq.CopyElement(qbRsEle, true);
				}
			return (bResult);
			}

		/// <summary>
		/// With a parent name such as "Smith", the filter asks for names starting with "Smith:".
		/// That matches children such as "Smith:Kitchen" but not "Smithson". A null or blank parent
		/// sends no filter, so the query covers all customers.
		/// </summary>
		public bool QueryCustomerList(string parentFullName, out Document retReq)
			{
			retReq = new Document();
			Element nameFilterEle = null;
			// if specified, query only for specified parent
			if (parentFullName != null && parentFullName.Trim().Length > 0)
				{
				nameFilterEle = _xmlDoc.CreateElement();
				nameFilterEle.Name = "NameFilter";
				Element matchCritEle = _xmlDoc.CreateElement();
				matchCritEle.Name = "MatchCriterion";
				matchCritEle.Value = "StartsWith";
				nameFilterEle.AppendChild(matchCritEle);
				Element nameEle = _xmlDoc.CreateElement();
				nameEle.Name = "Name";
				nameEle.Value = parentFullName + ":";
				nameFilterEle.AppendChild(nameEle);
				}
			if (!QBQuery(nameFilterEle, retReq, "CustomerQuery"))
				return false;
			else
				return true;
			}

		/// <summary>
		/// Returns false when the query fails, when ErrorStatus is nonzero after the query, or when
		/// the returned ListID is blank. Otherwise szTaxListID holds the ID.
		/// </summary>
		protected bool GetTaxCodeListID(string szTaxCode, out string szTaxListID)
			{
			szTaxListID = "";
			bool bRet = true;
			Document retReq = new Document();
			Element myEle = _xmlDoc.CreateElement();
			myEle.Name = "FullName";
			myEle.Value = szTaxCode;
			if (!QBQuery(myEle, retReq, _version == VersionEnum.VERSION_2_0 ? "TaxCodeQuery" : "SalesTaxCodeQuery"))
				return false;

			if (this.ErrorStatus != 0)
				return false;

			// find the returned tax code
			Element taxCodeRetEle = retReq.FindXMLChildElement(_version == VersionEnum.VERSION_2_0 ?
				XMLTagStrings.GetTag("TaxCodeRet") : XMLTagStrings.GetTag("SalesTaxCodeRet"), null);
			Element listIDEle = taxCodeRetEle.FindChildElement(XMLTagStrings.GetTag("ListID"), null);
			szTaxListID = listIDEle.Value;
			if (szTaxListID == null || szTaxListID.Trim().Length == 0)
				bRet = false;
			return bRet;
			}

		/// <summary>
		/// errorMsg is filled only in the ErrorStatus case. When QBQuery itself fails, the method
		/// returns false with errorMsg still "".
		/// </summary>
		protected bool GetAccountListID(string szAccount, out string szListID, out string errorMsg)
			{
			szListID = "";
			errorMsg = "";
			bool bRet = true;
			Document retReq = new Document();
			Element myEle = _xmlDoc.CreateElement();
			myEle.Name = "FullName";
			myEle.Value = szAccount;
			if (!QBQuery(myEle, retReq, "AccountQuery"))
				return false;

			if (this.ErrorStatus != 0)
				{
				errorMsg = "The account '";
				errorMsg += szAccount;
				errorMsg += "' could not be found in QuickBooks.\n The estimate export cannot proceed.";
				return false;
				}

			// find the returned account
			Element taxCodeRetEle = retReq.FindXMLChildElement(
				XMLTagStrings.GetTag("AccountRet"), null);
			Element listIDEle = taxCodeRetEle.FindChildElement(XMLTagStrings.GetTag("ListID"), null);
			szListID = listIDEle.Value;
			if (szListID == null || szListID.Trim().Length == 0)
				bRet = false;
			return bRet;
			}

		/// <summary>
		/// Looks the customer up using the Name child of custAdd as the FullName filter and leaves
		/// the response in retReq for the caller. It returns true only when a CustomerRet comes
		/// back and the BillAddress, ShipAddress and Phone elements pass the same test. Each must
		/// be absent on both sides, or present on both sides without the != comparison finding them
		/// different. A field present on only one side gives false.
		/// </summary>
		protected bool IsExactCustomerInQB(Element custAdd, Document retReq)
			{
			// NOTE: the QuickBooks spec for the CustomerQuery command
			// specifies that the FullName should be used as the query filter
			Element myEle = _xmlDoc.CreateElement();
			myEle.Name = "FullName";
			Element custEle = custAdd.FindChildElement(XMLTagStrings.GetTag("Name"), null);
			myEle.Value = custEle.Value;
			if (!QBQuery(myEle, retReq, "CustomerQuery"))
				return false;

			if (this.ErrorStatus != 0)
				{
				return false;
				}

			// find the returned customer, if there is one
			Element custRetEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag("CustomerRet"), null);
			if (custRetEle == null)
				{
				return false;
				}

			// BillAddress
			Element billAddEle = custRetEle.FindChildElement(XMLTagStrings.GetTag("BillAddress"), null);
			Element queryBillAdd = custAdd.FindChildElement(XMLTagStrings.GetTag("BillAddress"), null);
			if (billAddEle != null && queryBillAdd != null && billAddEle != queryBillAdd)
				return false;
			else if ((billAddEle == null) != (queryBillAdd == null))
				return false;

			// ShipAddress
			Element shipAddEle = custRetEle.FindChildElement(XMLTagStrings.GetTag("ShipAddress"), null);
			Element queryShipAdd = custAdd.FindChildElement(XMLTagStrings.GetTag("ShipAddress"), null);
			if (shipAddEle != null && queryShipAdd != null && shipAddEle != queryShipAdd)
				return false;
			else if ((shipAddEle == null) != (queryShipAdd == null))
				return false;

			// Phone
			Element phoneEle = custRetEle.FindChildElement(XMLTagStrings.GetTag("Phone"), null);
			Element queryPhone = custAdd.FindChildElement(XMLTagStrings.GetTag("Phone"), null);
			if (phoneEle != null && queryPhone != null && phoneEle != queryPhone)
				return false;
			else if ((phoneEle == null) != (queryPhone == null))
				return false;
			return true;
			}

		/// <summary>
		/// Splits the joined street lines into pieces of at most 40 characters. Example: 95
		/// characters give 40, 40 and 15. Text up to 40 characters stays whole in addr1. Anything
		/// past 120 characters is dropped, and unused outputs stay "".
		/// </summary>
		protected static void FormatAddress(AddressDoc addressDoc, out string addr1,
			out string addr2, out string addr3)
			{
			addr2 = "";
			addr3 = "";
			string szAllStreets = addressDoc.AllStreets(", ");
			if (szAllStreets.Length < 41)
				{
				addr1 = szAllStreets;
				return;
				}
			addr1 = szAllStreets.Substring(0, 40);
			szAllStreets = szAllStreets.Remove(0, 40);

			if (szAllStreets.Length < 41)
				{
				addr2 = szAllStreets;
				return;
				}
			addr2 = szAllStreets.Substring(0, 40);
			szAllStreets = szAllStreets.Remove(0, 40);

			if (szAllStreets.Length < 41)
				{
				addr3 = szAllStreets;
				return;
				}
			addr3 = szAllStreets.Substring(0, 40);
			}

		/// <summary>
		/// Sublevel filter "0" with no parent name keeps only top-level customers; GetJobList
		/// instead narrows by parent and keeps every level.
		/// </summary>
		public bool GetCustomerList(out QBListObject[] list, out string errorMsg)
			{
			return (QueryCustomerList("0", null, out list, out errorMsg));
			}

		public bool GetJobList(string parentFullName, out QBListObject[] list, out string errorMsg)
			{
			return (QueryCustomerList(null, parentFullName, out list, out errorMsg));
			}

		/// <summary>
		/// Entries without a Sublevel child are always skipped. When a filter is given, the trimmed
		/// Sublevel text must equal it exactly. If the query succeeds but nothing passes, the
		/// method still returns true and list stays null. On query failure errorMsg takes
		/// DisplayMsg.
		/// </summary>
		public bool QueryCustomerList(string subLevelFilter,
			string parentFullName, out QBListObject[] list, out string errorMsg)
			{
			list = null;
			errorMsg = "";
			Document retReq;
			if (QueryCustomerList(parentFullName, out retReq))
				{
				string qbRs = "CustomerQuery";
				qbRs += "Rs";
				Element qbRsEle = retReq.FindXMLChildElement(XMLTagStrings.GetTag(qbRs), null);

				// populate the list
				List<QBListObject> qbList = new List<QBListObject>();

				if (qbRsEle != null)
					{
					for (Element childEle = qbRsEle.FirstChild; childEle != null;
						childEle = childEle.NextSib)
						{
						// filtering is done in QuickBooks,
						// but we need to select the level ourselves
						Element subLevelEle = childEle.FindChildElement(
							XMLTagStrings.GetTag("Sublevel"), null);
						if (subLevelEle == null)
							continue;
						if (subLevelFilter != null && subLevelFilter.Trim().Length > 0 &&
							subLevelEle.Value.Trim() != subLevelFilter)
							continue;

						Element fullNameEle = childEle.FindChildElement(XMLTagStrings.GetTag("FullName"), null);

						Element nameEle = childEle.FindChildElement(XMLTagStrings.GetTag("Name"), null);

						Element listIdEle = childEle.FindChildElement(XMLTagStrings.GetTag("ListID"), null);

						qbList.Add(new QBListObject(
							listIdEle != null ? listIdEle.Value : "",
							fullNameEle != null ? fullNameEle.Value : "",
							nameEle != null ? nameEle.Value : "",
							subLevelEle != null ? subLevelEle.Value : ""));
						}
					}
				// copy to an array
				if (qbList.Count > 0)
					{
					list = new QBListObject[qbList.Count];
					qbList.CopyTo(list);
					}
				}
			else
				{
				errorMsg = DisplayMsg;
				return false;
				}
			return true;
			}

		/// <summary>
		/// Appends one row per tax code to pDataTable, which must have TaxName, TaxDesc and a
		/// boolean IsTaxable column. IsTaxable is true only when its text is exactly "true". A
		/// failed query, a missing response element or a response with no tax codes all return
		/// false with DisplayMsg.
		/// </summary>
		public bool GetQBTaxes(DataTable pDataTable, out string errorMsg)
			{
			errorMsg = "";

			Document retReq = new Document();
			Element qbTaxRs;
			if (!this.QueryTaxCodes(out qbTaxRs))
				{
				errorMsg = this.DisplayMsg;
				return false;
				}
			if (qbTaxRs == null)
				{
				errorMsg = this.DisplayMsg;
				return false;
				}
			// first child is the first tax item
			Element taxCodeEle = qbTaxRs.FirstChild;
			if (taxCodeEle == null)
				{
				errorMsg = this.DisplayMsg;
				return false;
				}
			// name of first item
			Element nameEle = taxCodeEle.FindChildElement(XMLTagStrings.GetTag("Name"), null);
			// desc of first item
			Element descEle = taxCodeEle.FindChildElement(XMLTagStrings.GetTag("Desc"), null);
			// is taxable of first item
			Element isTaxableEle = taxCodeEle.FindChildElement(XMLTagStrings.GetTag("IsTaxable"), null);
			string szTaxName = "";
			string szTaxDesc = "";
			string szIsTaxable = "";
			if (nameEle != null)
				szTaxName = nameEle.Value;
			if (descEle != null)
				szTaxDesc = descEle.Value;
			if (isTaxableEle != null)
				szIsTaxable = isTaxableEle.Value;

			DataRow row;
			row = pDataTable.NewRow();
			row["TaxName"] = szTaxName;
			row["TaxDesc"] = szTaxDesc;
			row["IsTaxable"] = szIsTaxable.Equals("true");
			pDataTable.Rows.Add(row);

			for (Element item = taxCodeEle.NextSib; item != null; item = item.NextSib)
				{
				nameEle = item.FindChildElement(XMLTagStrings.GetTag("Name"), null);
				descEle = item.FindChildElement(XMLTagStrings.GetTag("Desc"), null);
				isTaxableEle = item.FindChildElement(XMLTagStrings.GetTag("IsTaxable"), null);
				if (nameEle != null)
					szTaxName = nameEle.Value;
				if (descEle != null)
					szTaxDesc = descEle.Value;
				if (isTaxableEle != null)
					szIsTaxable = isTaxableEle.Value;

				row = pDataTable.NewRow();
				row["TaxName"] = szTaxName;
				row["TaxDesc"] = szTaxDesc;
				row["IsTaxable"] = szIsTaxable.Equals("true");
				pDataTable.Rows.Add(row);
				}

			// Frees the detached response copy made by QueryTaxCodes.
			retReq.DestroyUnattachedElement(qbTaxRs);
			return true;
			}

		/// <summary>
		/// The ITEM transfer mode lists items; any other mode lists general-ledger accounts. Both
		/// fill the same AcctName, AcctNum and AcctType columns, so one table layout serves either
		/// mode.
		/// </summary>
		public bool GetQBAccounts(DataTable pDataTable, QBCompanyDoc.TransferByEnum transferBy, out string errorMsg)
			{
			errorMsg = "";

			Document retReq = new Document();

			Element qbAcctRs;
			if (transferBy == QBCompanyDoc.TransferByEnum.ITEM)
				{
				if (!QueryItems(out qbAcctRs))
					{
					errorMsg = DisplayMsg;
					return false;
					}
				}
			else
				{
				if (!this.QueryGLAccounts(out qbAcctRs))
					{
					errorMsg = DisplayMsg;
					return false;
					}
				}

			if (qbAcctRs == null)
				{
				errorMsg = this.DisplayMsg;
				return false;
				}
			// first child is the first acct
			Element acctEle = qbAcctRs.FirstChild;
			if (acctEle == null)
				{
				errorMsg = this.DisplayMsg;
				return false;
				}

			if (transferBy == QBCompanyDoc.TransferByEnum.ITEM)
				FillItemTable(pDataTable, acctEle);
			else
				FillAccountTable(pDataTable, acctEle);

			retReq.DestroyUnattachedElement(qbAcctRs);
			return true;
			}

		/// <summary>
		/// Each sibling element becomes one row; a missing child leaves its column "".
		/// </summary>
		private static void FillAccountTable(DataTable dataTable, Element firstChild)
			{
			for (Element item = firstChild; item != null; item = item.NextSib)
				{
				// name of the account
				string szAcctName = "";
				// account number
				string szAcctNumber = "";
				// type of account
				string szAcctType = "";

				Element nameEle = item.FindChildElement(XMLTagStrings.GetTag("FullName"), null);
				Element acctNumEle = item.FindChildElement(XMLTagStrings.GetTag("AccountNumber"), null);
				Element typeEle = item.FindChildElement(XMLTagStrings.GetTag("AccountType"), null);
				if (nameEle != null)
					szAcctName = nameEle.Value;
				if (acctNumEle != null)
					szAcctNumber = acctNumEle.Value;
				if (typeEle != null)
					szAcctType = typeEle.Value;

				DataRow row = dataTable.NewRow();
				row["AcctName"] = szAcctName;
				row["AcctNum"] = szAcctNumber;
				row["AcctType"] = szAcctType;
				dataTable.Rows.Add(row);
				}
			}

		/// <summary>
		/// Adds a row only for element names that QBDef.GetItemTypeDesc maps to a description, and
		/// puts the item type in AcctType. Items have no account number, so AcctNum is set to "-1".
		/// </summary>
		private static void FillItemTable(DataTable dataTable, Element firstChild)
			{
			for (Element item = firstChild; item != null; item = item.NextSib)
				{
				string fullName = "";

				string szItemTypeDesc = QBDef.GetItemTypeDesc(item.Name);

				if (szItemTypeDesc != null)
					{
					Element fullNameEle = item.FindChildElement(XMLTagStrings.GetTag("FullName"), null);
					if (fullNameEle != null)
						fullName = fullNameEle.Value;

					DataRow row = dataTable.NewRow();
					row["AcctName"] = fullName;
					row["AcctNum"] = "-1";
					row["AcctType"] = szItemTypeDesc;
					dataTable.Rows.Add(row);
					}
				}
			}

		/// <summary>
		/// Returns null when there is no price-list table or the price list can't be selected.
		/// Otherwise it returns a list, which is empty when the price list has no categories. The
		/// categories are copied into a new CategoriesDoc with Assign before they are walked with
		/// GetFirst and GetNext.
		/// </summary>
		public List<CatData> GetXM8Categories(string plCodeToLoad, IXm8State xm8State)
			{
			List<CatData> cats = new List<CatData>();
			IPriceList pListDB = xm8State.Xm8Tables.PriceList;
			if (pListDB == null)
				return null;
			Ixrerio.Data.PLDoc.PLDoc pList;
			string sDupMsg;
			if (!pListDB.SelectDoc(plCodeToLoad, out pList, out sDupMsg))
				return null;

			Ixrerio.Data.PLDoc.CategoriesDoc cDocs = new Ixrerio.Data.PLDoc.CategoriesDoc();
			cDocs.Assign(pList.Categories);

			// iterate through the categories
			Ixrerio.Data.PLDoc.CategoryDoc cDoc;
			if (cDocs.GetFirst(out cDoc))
				do
					{
					CatData cat = new CatData(cDoc.Code, cDoc.Desc);
					cats.Add(cat);
					} while (cDocs.GetNext(ref cDoc));
			return cats;
			}

		/// <summary>
		/// Returns null, never an empty list, when the tables or phase table are missing or there
		/// are no phases to select.
		/// </summary>
		public List<PhaseData> GetXM8Phases(ICoreTables coreTables)
			{
			if (coreTables == null || coreTables.Phase == null)
				return null;

			List<PhaseSelectionItem> phasesList = coreTables.Phase.GetSelectionItems(false, false);

			if (phasesList == null || phasesList.Count == 0)
				return null;

			List<PhaseData> phases = new List<PhaseData>();

			PhaseData pData;

			foreach (PhaseSelectionItem pItem in phasesList)
				{
				pData = new PhaseData(pItem.Phase, pItem.Description);
				phases.Add(pData);
				}
			return phases;
			}
		}

	/// <summary>
	/// Field holder for one estimate line to be sent to the accounting company file; every field is
	/// public and set directly.
	/// </summary>
	class QBEstimateItem
		{
		public QBLineTypeEnum	_type;
		public string			_szXm8ID;
		public double			_quantity;
		public double			_rate;
		public double			_markup;
		public string			_name;
		public string			_fullName;
		public string			_szQBAcctName;
		public string			_listID;
		public string			_typeString;
		public bool				_isTaxable;

		public QBEstimateItem() { }
		}
	}
