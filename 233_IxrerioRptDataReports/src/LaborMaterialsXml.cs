/*
 * Builds an XML labor-and-materials report for one estimate and writes it to a file. The
 * constructor accumulates the project amounts once. ExportXml then creates a fresh document and
 * fills a header, a labor section, a materials section and a summary section, in that order. Most
 * figures come from one of two places: the precomputed report totals, or accumulator queries made
 * of chained question/answer pairs. Element fields are shared between the section writers, so a
 * section's container must exist before the helpers that append to it run.
 */
using System;
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.Rpt.DataReports
{
	/// <summary>
	/// Holds one estimate's accumulated amounts and turns them into the report XML. Each ExportXml
	/// call builds a new document from the amounts computed in the constructor, so later changes to
	/// the estimate are not picked up by an existing instance.
	/// </summary>
	public class LaborMaterialsXml
	{
		#region Static Element/Attribute defs
		/// <summary>
		/// Element tag names used by the report. Consumers of the output depend on them, so
		/// changing a tag changes the output format.
		/// </summary>
		private static readonly XMLTag ELE_ADDRESS = XMLTagStrings.GetTag("ADDRESS");
		private static readonly XMLTag ELE_ADDRESSES = XMLTagStrings.GetTag("ADDRESSES");
		private static readonly XMLTag ELE_BASE_SERVICE_CHARGE_ITEM = XMLTagStrings.GetTag("BSC_ITEM");
		private static readonly XMLTag ELE_BASE_SERVICE_CHARGE_ITEMS = XMLTagStrings.GetTag("BSC_ITEMS");
		private static readonly XMLTag ELE_COMPANY_INFO = XMLTagStrings.GetTag("COMP_INFO");
		private static readonly XMLTag ELE_DATES = XMLTagStrings.GetTag("DATES");
		private static readonly XMLTag ELE_DOCNAME = XMLTagStrings.GetTag("L_AND_M_REPORT");
		private static readonly XMLTag ELE_ESTIMATE_INFO = XMLTagStrings.GetTag("ESTIMATE_INFO");
		private static readonly XMLTag ELE_HEADER = XMLTagStrings.GetTag("HEADER");
		private static readonly XMLTag ELE_LABOR_SECTION = XMLTagStrings.GetTag("LABOR");
		private static readonly XMLTag ELE_LINE_ITEMS = XMLTagStrings.GetTag("LINE_ITEMS");
		private static readonly XMLTag ELE_LINE_ITEM = XMLTagStrings.GetTag("LINE_ITEM");
		private static readonly XMLTag ELE_MATERIAL_ITEM = XMLTagStrings.GetTag("MATERIAL");
		private static readonly XMLTag ELE_MATERIAL_MISC = XMLTagStrings.GetTag("MISC_MATERIAL");
		private static readonly XMLTag ELE_MATERIAL_TAXES = XMLTagStrings.GetTag("MATERIAL_TAXES");
		private static readonly XMLTag ELE_MATERIAL_TOTALS = XMLTagStrings.GetTag("MATERIAL_TOTALS");
		private static readonly XMLTag ELE_MATERIALS_MISC = XMLTagStrings.GetTag("MISC_MATERIALS");
		private static readonly XMLTag ELE_MATERIALS_SECTION = XMLTagStrings.GetTag("MATERIALS");
		private static readonly XMLTag ELE_NON_MAT_TAXES_NO_RB = XMLTagStrings.GetTag("NON_MAT_TAXES_NO_RB");
		private static readonly XMLTag ELE_NON_MAT_TAXES = XMLTagStrings.GetTag("NON_MAT_TAXES");
		private static readonly XMLTag ELE_OVERHEAD = XMLTagStrings.GetTag("OVERHEAD");
		private static readonly XMLTag ELE_PHONE = XMLTagStrings.GetTag("PHONE");
		private static readonly XMLTag ELE_PHONES = XMLTagStrings.GetTag("PHONES");
		private static readonly XMLTag ELE_PROFIT = XMLTagStrings.GetTag("PROFIT");
		private static readonly XMLTag ELE_SALES_TAXES = XMLTagStrings.GetTag("SALES_TAXES");
		private static readonly XMLTag ELE_SUMMARY_SECTION = XMLTagStrings.GetTag("SUMMARY");
		private static readonly XMLTag ELE_SUMMARY_ITEMS = XMLTagStrings.GetTag("SUMMARY_ITEMS");
		private static readonly XMLTag ELE_SUMMARY_ITEM = XMLTagStrings.GetTag("SUMMARY_ITEM");
		private static readonly XMLTag ELE_SUMMARY_TOTALS = XMLTagStrings.GetTag("SUMMARY_TOTALS");
		private static readonly XMLTag ELE_TAX = XMLTagStrings.GetTag("TAX");
		private static readonly XMLTag ELE_TAX_NO_RB = XMLTagStrings.GetTag("TAX_NO_RB");
		private static readonly XMLTag ELE_MATERIAL_TAXES_NO_RB = XMLTagStrings.GetTag("MATERIAL_TAXES_NO_RB");

		/// <summary>
		/// Attribute tag names. Many attributes share a tag across elements, such as desc, amount
		/// and rate.
		/// </summary>
		private static readonly XMLTag ATTR_XMLNS = XMLTagStrings.GetTag("xmlns");
		private static readonly XMLTag ATTR_ACTIVITY = XMLTagStrings.GetTag("act");
		private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");
		private static readonly XMLTag ATTR_BSC_QTY_CHANGED = XMLTagStrings.GetTag("bscQtyChanged");
		private static readonly XMLTag ATTR_CATEGORY = XMLTagStrings.GetTag("cat");
		private static readonly XMLTag ATTR_CITY = XMLTagStrings.GetTag("city");
		private static readonly XMLTag ATTR_CLAIM_NUMBER = XMLTagStrings.GetTag("claimNumber");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		private static readonly XMLTag ATTR_COMP_CODE = XMLTagStrings.GetTag("compCode");
		private static readonly XMLTag ATTR_COMPANY_NAME = XMLTagStrings.GetTag("compName");
		private static readonly XMLTag ATTR_CONTRACTOR_NAME = XMLTagStrings.GetTag("contractor");
		private static readonly XMLTag ATTR_COST = XMLTagStrings.GetTag("cost");
		private static readonly XMLTag ATTR_DATE_CREATED = XMLTagStrings.GetTag("dateCreated");
		private static readonly XMLTag ATTR_DATE_INSPECTED = XMLTagStrings.GetTag("inspected");
		private static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("loss");
		private static readonly XMLTag ATTR_DATE_RECEIVED = XMLTagStrings.GetTag("received");
		private static readonly XMLTag ATTR_DEDUCTIBLE = XMLTagStrings.GetTag("deductible");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_DESC_CHANGED = XMLTagStrings.GetTag("descChanged");
		private static readonly XMLTag ATTR_EQUIPMENT_ALLOWANCE = XMLTagStrings.GetTag("equipmentAllowance");
		private static readonly XMLTag ATTR_ESTIMATE_NAME = XMLTagStrings.GetTag("estimateName");
		private static readonly XMLTag ATTR_HOURS = XMLTagStrings.GetTag("hours");
		private static readonly XMLTag ATTR_INSURED_NAME = XMLTagStrings.GetTag("insuredName");
		private static readonly XMLTag ATTR_LABOR_COMP_CHANGED = XMLTagStrings.GetTag("labCmpChanged");
		private static readonly XMLTag ATTR_LABOR_MIN_TYPE = XMLTagStrings.GetTag("laborEff");
		private static readonly XMLTag ATTR_MATERIAL_TOTAL = XMLTagStrings.GetTag("materialTotal");
		private static readonly XMLTag ATTR_MKT_CND_CHANGED = XMLTagStrings.GetTag("mktChanged");
		private static readonly XMLTag ATTR_MKT_CND_PER_UNIT = XMLTagStrings.GetTag("mktPerUnit");
		private static readonly XMLTag ATTR_NET_PAYMENT = XMLTagStrings.GetTag("netPayment");
		private static readonly XMLTag ATTR_NON_RECOV_DEPR = XMLTagStrings.GetTag("nonRecovDepr");
		private static readonly XMLTag ATTR_PERMITS = XMLTagStrings.GetTag("permits");
		private static readonly XMLTag ATTR_PHONE = XMLTagStrings.GetTag("phone");
		private static readonly XMLTag ATTR_PHONE_EXT = XMLTagStrings.GetTag("ext");
		private static readonly XMLTag ATTR_POLICY_NUMBER = XMLTagStrings.GetTag("policyNumber");
		private static readonly XMLTag ATTR_PRICE_CHANGED = XMLTagStrings.GetTag("priceChanged");
		private static readonly XMLTag ATTR_PRICE_LIST = XMLTagStrings.GetTag("priceList");
		private static readonly XMLTag ATTR_PRIMARY = XMLTagStrings.GetTag("primary");
		private static readonly XMLTag ATTR_QUANTITY = XMLTagStrings.GetTag("qty");
		private static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag("rate");
		private static readonly XMLTag ATTR_REPLACED_BY_NOTE = XMLTagStrings.GetTag("replacedByNote");
		private static readonly XMLTag ATTR_RET_LAB_PER_UNIT = XMLTagStrings.GetTag("retLabPerUnit");
		private static readonly XMLTag ATTR_RETAIL_MATERIAL = XMLTagStrings.GetTag("retailMaterial");
		private static readonly XMLTag ATTR_SELECTOR = XMLTagStrings.GetTag("sel");
		private static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
		private static readonly XMLTag ATTR_STREET = XMLTagStrings.GetTag("street");
		private static readonly XMLTag ATTR_SUPPLIES_ALLOWANCE = XMLTagStrings.GetTag("suppliesAllowance");
		private static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
		private static readonly XMLTag ATTR_TOTAL_ADJ_FOR_BSC = XMLTagStrings.GetTag("totalAdjForBSC");
		private static readonly XMLTag ATTR_TOTAL_AMOUNT = XMLTagStrings.GetTag("totalAmount");
		private static readonly XMLTag ATTR_TOTAL_CONT_COSTS = XMLTagStrings.GetTag("totalConstrCosts");
		private static readonly XMLTag ATTR_TOTAL_LABOR = XMLTagStrings.GetTag("totalLabor");
		private static readonly XMLTag ATTR_TOTAL_PAYMENT = XMLTagStrings.GetTag("totalPayment");
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		private static readonly XMLTag ATTR_TYPE_OF_LOSS = XMLTagStrings.GetTag("typeOfLoss");
		private static readonly XMLTag ATTR_UNITS = XMLTagStrings.GetTag("units");
		private static readonly XMLTag ATTR_ZIP = XMLTagStrings.GetTag("zip");
		#endregion

		/// <summary>
		/// Fixed description texts for tax rows. ExportNonMatTaxOnOP puts a tax's Type and a comma
		/// in front of TAX_ON_OP_DESC, and ExportTaxOnSupplies appends ON_SUPPLIES_POSTFIX after
		/// the tax Type.
		/// </summary>
		private const string TAX_ON_OP_DESC = "Tax on O&P";
		private const string ON_SUPPLIES_POSTFIX = " On Supplies";

		private const string MAT_TAX_ON_OP = "Material Tax on O&P";
		private const string MAT_TAX_ON_SUPPLIES_ON_OP = "Material Tax on Supplies on O&P";

		#region Fields
		/// <summary>
		/// The estimate plus the accumulator and totals derived from it in the constructor. They
		/// are read-only inputs for every export step.
		/// </summary>
		private EstData _estData;
		private Ixrerio.Rpt.ProjAB.ProjAB _projAB;
		private ReportTotals _rt;
		private ProjAmounts _projAmounts;

		/// <summary>
		/// Only valid during ExportXml, which sets it to null at the end. CreateElement must
		/// therefore not be called outside an export.
		/// </summary>
		private Document _xmlDocument;
		/// <summary>
		/// Section containers set by the Export* methods. Later steps append to them, which is why
		/// the call order in ExportXml matters.
		/// </summary>
		private Element _docElement;
		private Element _headerElement;
		private Element _estInfoElement;
		private Element _laborElement;
		private Element _sumItemsElement;
		private Element _bscsElement;
		private Element _matElement;
		private Element _sumElement;
		private Element _sumTotalsElement;
		private Element _matMiscElement;

		/// <summary>
		/// Deductible of the first coverage. PopulateGlobals sets it before both the header and the
		/// summary read it.
		/// </summary>
		private double _deductible;

		#endregion

		public LaborMaterialsXml(EstData estData)
		{
			_estData = estData;
			// The flags tell the accumulator which amounts to ignore (Sketches, and
			// SpecificationNotesAndOutlierPricing). Every number exported later comes from this
			// accumulation.
			_projAB = new Ixrerio.Rpt.ProjAB.ProjAB(_estData, ProjAmountsIgnore.Sketches | ProjAmountsIgnore.SpecificationNotesAndOutlierPricing);
			// Prefix settings are applied before accumulating, and ExportItem later uses them
			// through PrefixDescription.
			_projAB.SetPrefixSettingsBasedOnEstimate();
			_projAB.AccumulateProjAmounts();
			_projAmounts = _projAB.ProjAmounts;
			_rt = _projAmounts.ReportTots;
		}

		/// <summary>
		/// Runs the whole export. A new Document is created on every call, so an instance can
		/// export repeatedly, each time from the same accumulated amounts.
		/// </summary>
		public void ExportXml(string filename)
		{
			_xmlDocument = new Document();

			_docElement = CreateHeaderElement(ELE_DOCNAME);
			if (_docElement != null)
			{
				// specify namespace
				_docElement.SetAttributeValue(ATTR_XMLNS, @"http://fendanex.com/labnmat.xsd");
				// Must run first because ExportHeaderInfo and ExportSummarySection both read
				// _deductible. The labor, materials and summary sections end up in the document in
				// this call order.
				PopulateGlobals();
				ExportHeaderInfo();
				ExportLaborSection();
				ExportMaterialsSection();
				ExportSummarySection();

				// Write to disk
				_xmlDocument.Write(filename, /*CDATA*/ false, /*fShowIndentEnabled*/ true);
			}

			// Dropping the document means that any helper called after this point has no document
			// to create elements in.
			_xmlDocument = null;
		}

		/// <summary>
		/// Looks up the deductible for the first coverage ID returned by Coverages.GetFirstID and
		/// stores it for the header and summary.
		/// </summary>
		private void PopulateGlobals()
		{
			CovLossInfoDoc covLossInfo = _estData.Adm.CoverageLossInfo;
			_deductible = _rt.GetDeductByCov(covLossInfo.Coverages.GetFirstID(null, true));
		}

		/// <summary>
		/// Gives a four-digit year, two-digit month and two-digit day separated by hyphens. Loss,
		/// received and inspected dates use it; the creation date instead goes through
		/// XWDateTime.ToDb.
		/// </summary>
		private static string ConvertDateFormat(XWDateTime dt)
		{
			return dt.ToString("yyyy-MM-dd");
		}

		/// <summary>
		/// Creates the element in the current document and appends it as the last child of ele, so
		/// sibling order follows call order.
		/// </summary>
		private Element CreateElement(Element ele, XMLTag header)
		{
			Element eleChild;
			eleChild = _xmlDocument.CreateElement(header);
			ele.AppendChild(eleChild);

			return eleChild;
		}

		/// <summary>
		/// Makes the new element the document's head element, meaning the root that every section
		/// hangs under.
		/// </summary>
		private Element CreateHeaderElement(XMLTag docTag)
		{
			Element ele;

			ele = _xmlDocument.CreateElement(docTag);
			_xmlDocument.HeadElement = ele;

			return ele;
		}

		/// <summary>
		/// The header child elements are written in a fixed order: estimate info, dates, addresses,
		/// phones.
		/// </summary>
		private void ExportHeaderInfo()
		{
			_headerElement = CreateElement(_docElement, ELE_HEADER);
			if (_headerElement != null)
			{
				ExportEstimateInfo();
				ExportDates();
				ExportAddresses();
				ExportTelephones();
			}
		}

		/// <summary>
		/// Writes identifying data as attributes. The company info block goes into a child element
		/// as CDATA. The deductible is formatted with two decimals, so 500 becomes "500.00".
		/// </summary>
		private void ExportEstimateInfo()
		{
			_estInfoElement = CreateElement(_headerElement, ELE_ESTIMATE_INFO);
			if (_estInfoElement != null)
			{
				_estInfoElement.SetAttributeValue(ATTR_ESTIMATE_NAME, _estData.Info.ProjCode);
				_estInfoElement.SetAttributeValue(ATTR_CONTRACTOR_NAME, _estData.Contacts.Contractor.Name);
				_estInfoElement.SetAttributeValue(ATTR_COMPANY_NAME, _estData.Prm.CompanyHeader.Name);
				Element eleCompInfo = CreateElement(_estInfoElement, ELE_COMPANY_INFO);
				if (eleCompInfo != null)
				{
					eleCompInfo.SetCDataValue(_estData.Prm.CompanyHeader.Info);
				}

				CovLossInfoDoc covLossInfo = _estData.Adm.CoverageLossInfo;

				_estInfoElement.SetAttributeValue(ATTR_CLAIM_NUMBER, covLossInfo.Claim);
				_estInfoElement.SetAttributeValue(ATTR_INSURED_NAME, _estData.Client.Name);
				_estInfoElement.SetAttributeValue(ATTR_POLICY_NUMBER, covLossInfo.Policy);
				_estInfoElement.SetAttributeValue(ATTR_TYPE_OF_LOSS, covLossInfo.TOLCode);

				_estInfoElement.SetAttributeValue(ATTR_DEDUCTIBLE, _deductible.ToString(@"F2"));
				_estInfoElement.SetAttributeValue(ATTR_PRICE_LIST, _estData.Prm.PriceList);

				// The labor efficiency label is resolved from the stored type value together with
				// the estimate state, not written as a raw value.
				_estInfoElement.SetAttributeValue(ATTR_LABOR_MIN_TYPE, LaborEfficienciesParam.GetLabelText(_estData.Prm.LaborEfficienciesTypeValue, _estData.Xm8State));
			}
		}

		/// <summary>
		/// The creation date is always written. Each estimate date is written only when it differs
		/// from XWDateTime.MinValue, so unset dates leave their attribute out instead of emitting a
		/// placeholder.
		/// </summary>
		private void ExportDates()
		{
			Element eleDates = CreateElement(_headerElement, ELE_DATES);
			if (eleDates != null)
			{
				XWDateTime dtNow = new XWDateTime(true);
				eleDates.SetAttributeValue(ATTR_DATE_CREATED, XWDateTime.ToDb(dtNow));
				XWDateTime dt = _estData.Adm.DateOfLoss;
				if (dt != XWDateTime.MinValue)
				{
					eleDates.SetAttributeValue(ATTR_DATE_OF_LOSS, ConvertDateFormat(dt));
				}

				dt = _estData.Adm.DateReceived;
				if (dt != XWDateTime.MinValue)
				{
					eleDates.SetAttributeValue(ATTR_DATE_RECEIVED, ConvertDateFormat(dt));
				}

				dt = _estData.Adm.DateInspected;
				if (dt != XWDateTime.MinValue)
				{
					eleDates.SetAttributeValue(ATTR_DATE_INSPECTED, ConvertDateFormat(dt));
				}
			}
		}

		/// <summary>
		/// Writes the client's primary address first with primary="1", then walks every address and
		/// writes the non-primary ones with primary="0". An empty address list still produces an
		/// empty ADDRESSES element.
		/// </summary>
		private void ExportAddresses()
		{
			Element eleAddresses = CreateElement(_headerElement, ELE_ADDRESSES);

			AddressDoc addr;
			if (_estData.Client.Addresses.GetPrimary(out addr))
			{
				ExportAddress(eleAddresses, addr, true);
			}

			if (_estData.Client.Addresses.GetFirst(out addr))
			{
				do
				{
					// Skipping addresses flagged Primary keeps the address already written above
					// from appearing a second time.
					if (!addr.Primary)
					{
						ExportAddress(eleAddresses, addr, false);
					}
				} while (_estData.Client.Addresses.GetNext(ref addr));
			}
		}

		private void ExportAddress(Element addressesID, AddressDoc addr, bool isPrimary)
		{
			Element eleAddress = CreateElement(addressesID, ELE_ADDRESS);
			eleAddress.SetAttributeValue(ATTR_TYPE, addr.Type);
			eleAddress.SetAttributeValue(ATTR_STREET, addr.Street);
			eleAddress.SetAttributeValue(ATTR_CITY, addr.City);
			eleAddress.SetAttributeValue(ATTR_STATE, addr.State);
			eleAddress.SetAttributeValue(ATTR_ZIP, addr.Postal);
			eleAddress.SetAttributeValue(ATTR_PRIMARY, isPrimary ? @"1" : @"0");
		}

		/// <summary>
		/// Same pattern as addresses: the primary phone comes first, then the remaining phones
		/// whose Primary flag is not set.
		/// </summary>
		private void ExportTelephones()
		{
			Element elePhones = CreateElement(_headerElement, ELE_PHONES);

			PhoneDoc phone;
			if (_estData.Client.ContactMethods.GetPrimaryPhone(out phone))
			{
				ExportPhone(elePhones, phone, true);
			}

			if (_estData.Client.ContactMethods.GetFirstPhone(out phone))
			{
				do
				{
					if (!phone.Primary)
					{
						ExportPhone(elePhones, phone, false);
					}
				} while (_estData.ClaimInfo.AdminInfo.ClientDoc.ContactMethods.GetNextPhone(ref phone));
			}
		}

		private void ExportPhone(Element phonesID, PhoneDoc phone, bool isPrimary)
		{
			Element elePhone = CreateElement(phonesID, ELE_PHONE);
			elePhone.SetAttributeValue(ATTR_TYPE, phone.Type);
			// The phone number is reformatted by SFRoughDraftXml.FormatSFPSP2Phone before being
			// written; the extension is written as stored.
			elePhone.SetAttributeValue(ATTR_PHONE, SFRoughDraftXml.FormatSFPSP2Phone(phone.Phone));
			elePhone.SetAttributeValue(ATTR_PHONE_EXT, phone.Extension);
			elePhone.SetAttributeValue(ATTR_PRIMARY, isPrimary ? @"1" : @"0");
		}

		/// <summary>
		/// The labor section holds summary items and then, when applicable, the base service charge
		/// list. ExportBSCs relies on _laborElement already being set here.
		/// </summary>
		private void ExportLaborSection()
		{
			_laborElement = CreateElement(_docElement, ELE_LABOR_SECTION);

			ExportSummaryItems();
			ExportBSCs();
		}

		/// <summary>
		/// Walks every summary sum from the labor minimum virtualizor. Only sums that have an entry
		/// in SummaryItemList are exported. The section total comes from the subtotal accumulator,
		/// not from adding up the exported items.
		/// </summary>
		private void ExportSummaryItems()
		{
			_sumItemsElement = CreateElement(_laborElement, ELE_SUMMARY_ITEMS);

			SumItemDoc sumItem;
			SummaryItemInfo sumInfo;
			LaborMinimumVirtualizor lmv = _projAmounts.LaborMinimumVirtualizor;
			if (lmv.GetFirstSum(null, null, null, null, 0, out sumItem) && sumItem != null)
			{
				do
				{
					if (_projAmounts.SummaryItemList.TryGetValue(sumItem.ID, out sumInfo))
					{
						// An "&" activity is split into two entries, "-" and "+", because each
						// half has its own accumulator key. For a sum with ID 42 the keys are
						// "42-" and "42+".
						if (sumItem.Act == @"&")
						{
							ExportItem(sumItem, sumInfo, @"-");
							ExportItem(sumItem, sumInfo, @"+");
						}
						else
						{
							ExportItem(sumItem, sumInfo, sumItem.Act);
						}
					}
				} while (_projAmounts.LaborMinimumVirtualizor.GetNextSum(null, null, null, null, 0, sumItem, out sumItem) && sumItem != null);
			}

			double totAmt = GetLaborTotalForExport();
			_sumItemsElement.SetAttributeValue(ATTR_TOTAL_AMOUNT, totAmt.ToString(@"F2"));
		}

		/// <summary>
		/// Appends one BSC_ITEM under _bscsElement, so it may only be called from ExportBSCs after
		/// that container exists. Components missing from ComponentList, or with BscApplies false,
		/// are skipped.
		/// </summary>
		private void ExportBSC(ComponentDoc compDoc)
		{
			ComponentInfo compInfo;
			if (!_projAmounts.ComponentList.TryGetValue(compDoc.ID, out compInfo))
				return;

			if (compDoc.BscApplies)
			{
				// The BSC amount depends on the project settings passed in. Items whose amount
				// compares equal to zero are left out.
				double dbl = compInfo.GetBscAmt(_projAmounts.Settings);
				// for now, don't report 0'$ BSC's
				if (SysMath.CompareDoubles(dbl, 0.0) != 0)
				{
					Element bscElement = CreateElement(_bscsElement, ELE_BASE_SERVICE_CHARGE_ITEM);
					bscElement.SetAttributeValue(ATTR_CODE, compDoc.Code);
					bscElement.SetAttributeValue(ATTR_DESC, compDoc.Desc);
					bscElement.SetAttributeValue(ATTR_AMOUNT, dbl.ToString(@"F2"));
					bscElement.SetAttributeValue(ATTR_BSC_QTY_CHANGED, compDoc.BscQtyModified ? @"1" : @"0");
				}
			}
		}

		/// <summary>
		/// Writes one summary item row for a single activity. Accumulator lookups use the key made
		/// from the sum ID followed by the activity. Quantity, hours and amounts are formatted with
		/// two decimals.
		/// </summary>
		private void ExportItem(SumItemDoc sumItem, SummaryItemInfo sumInfo, string act)
		{
			Element itemElement = CreateElement(_sumItemsElement, ELE_SUMMARY_ITEM);
			if (itemElement != null)
			{
				itemElement.SetAttributeValue(ATTR_CATEGORY, sumItem.Cat);
				itemElement.SetAttributeValue(ATTR_SELECTOR, sumItem.Sel);
				itemElement.SetAttributeValue(ATTR_ACTIVITY, act);
				// descChanged is written only when the description was modified; otherwise the
				// attribute is absent rather than "0".
				if (sumItem.DescModified)
				{
					itemElement.SetAttributeValue(ATTR_DESC_CHANGED, @"1");
				}
				itemElement.SetAttributeValue(ATTR_QUANTITY, sumInfo.Qty.ToString(@"F2"));
				itemElement.SetAttributeValue(ATTR_UNITS, sumItem.Unit);

				string sumFullID = sumItem.ID + act;
				itemElement.SetAttributeValue(ATTR_HOURS, GetSumItemHours(sumFullID).ToString(@"F2"));
				// Per-unit retail labor is queried with R_CNT answered as the Cost component type
				// and R_LAB asked. The market condition per unit does the same with SC and TOT_SC.
				itemElement.SetAttributeValue(ATTR_RET_LAB_PER_UNIT, GetSumItemValue(sumFullID, ABID.R_CNT, ABID.R_LAB).ToString(@"F2"));
				itemElement.SetAttributeValue(ATTR_TOTAL_AMOUNT, GetSumItemTotal(sumFullID).ToString(@"F2"));

				itemElement.SetAttributeValue(ATTR_MKT_CND_PER_UNIT, GetSumItemValue(sumFullID, ABID.SC, ABID.TOT_SC).ToString(@"F2"));

				string itemDesc = sumItem.Desc;
				TransferItemDoc trItem;
				// When a transfer item matches this sum and activity, the description gets the
				// estimate prefix. The two change flags are written only if the transfer item also
				// has an entry for this activity.
				if (_projAmounts.LaborMinimumVirtualizor.GetTransferItemFromSum(sumItem, act, out trItem))
				{
					_projAB.PrefixDescription(ref itemDesc, trItem);

					TransferItemActivityDoc trItemAct;
					if (trItem.ItemActivities.Get(act, out trItemAct))
					{
						itemElement.SetAttributeValue(ATTR_MKT_CND_CHANGED, trItemAct.SoftCostsModified ? @"1" : @"0");
						itemElement.SetAttributeValue(ATTR_LABOR_COMP_CHANGED, trItemAct.GetComponentTypePriceChanged(ComponentType.Labor) ? @"1" : @"0");
					}
				}
				itemElement.SetAttributeValue(ATTR_DESC, itemDesc);

				ExportLineItems(sumItem, itemElement);
			}
		}

		/// <summary>
		/// Adds a LINE_ITEMS child only when at least one item of the sum has recorded originals it
		/// replaced. The container is created lazily on the first such item, so sums without
		/// replacements get no empty element.
		/// </summary>
		private void ExportLineItems([NotNull] SumItemDoc sumItem, [NotNull] Element sumItemElement)
		{
			Element lineItemsElement = null;
			ItemDoc item;
			IDRefList origItems = null;
			ItemReplacedByType replType = default(ItemReplacedByType);
			if (_projAB.LaborMinimumVirtualizor.GetFirstItemForSum(sumItem.ID, out item))
			{
				do
				{
					if (item != null && this._estData.QuickLookup.GetReplacedBy(item.ID, out origItems, out replType) 
						&& origItems != null && origItems.Count > 0)
					{
						if (lineItemsElement == null)
						{
							lineItemsElement = CreateElement(sumItemElement, ELE_LINE_ITEMS);
                        }
						this.ExportLineItem(item.ID, lineItemsElement);
                    }
				} while(item != null && _projAB.LaborMinimumVirtualizor.GetNextItemForSum(sumItem.ID, item, out item));
			}
		}

		/// <summary>
		/// Each LINE_ITEM carries only the replaced-by note for the original item, taken from the
		/// accumulator wrapper with its second argument set to true.
		/// </summary>
		private void ExportLineItem(int itemID, [NotNull] Element lineItemsElement)
		{
			string replacedByNote = this._projAB.GetReplacedByNoteForOriginalItem(itemID, true);
			Element lineItemEle = CreateElement(lineItemsElement, ELE_LINE_ITEM);
			lineItemEle.SetAttributeValue(ATTR_REPLACED_BY_NOTE, replacedByNote);
		}

		/// <summary>
		/// Writes the summary totals and then appends the tax blocks, overhead and profit as
		/// siblings after SUMMARY_TOTALS. Attributes set on _sumTotalsElement after the tax calls
		/// still land on that earlier element, because attribute order does not move elements.
		/// </summary>
		private void ExportSummarySection()
		{
			_sumElement = CreateElement(_docElement, ELE_SUMMARY_SECTION);
			_sumTotalsElement = CreateElement(_sumElement, ELE_SUMMARY_TOTALS);
			double dbl;

			dbl = this.GetLaborTotalForExport();
			_sumTotalsElement.SetAttributeValue(ATTR_TOTAL_LABOR, dbl.ToString(@"F2"));

			dbl = _rt.BSCTotal;
			_sumTotalsElement.SetAttributeValue(ATTR_TOTAL_ADJ_FOR_BSC, dbl.ToString(@"F2"));

			dbl = this.GetFromSubtotalAccum(ABID.R_MISC);
			_sumTotalsElement.SetAttributeValue(ATTR_SUPPLIES_ALLOWANCE, dbl.ToString(@"F2"));
			dbl = this.GetFromSubtotalAccum(ABID.EA);
			_sumTotalsElement.SetAttributeValue(ATTR_EQUIPMENT_ALLOWANCE, dbl.ToString(@"F2"));

			this.ExportTaxOnSupplies();
			this.ExportMatTaxOnOP();
			this.ExportNonMatTaxes();
			this.ExportNonMatTaxOnOP();

			// Overhead and profit are each rounded to cents and emitted only when positive. The
			// rate is written with three decimals, so 0.1 becomes "0.100".
			dbl = SysMath.Round(_rt.GetAddons1WithPermitAndFeesAmountByCov(-1), 2);
			if (SysMath.CompareDoubles(dbl, 0.0) > 0)
			{
				Element ohEle = CreateElement(_sumElement, ELE_OVERHEAD);
				ohEle.SetAttributeValue(ATTR_RATE, _estData.Prm.Overhead.ToString(@"F3"));
				ohEle.SetAttributeValue(ATTR_AMOUNT, dbl.ToString(@"F2"));
			}

            dbl = SysMath.Round(_rt.GetAddons2WithPermitAndFeesAmountByCov(-1), 2);
            if (SysMath.CompareDoubles(dbl, 0.0) > 0)
            {
	            Element profitEle = CreateElement(_sumElement, ELE_PROFIT);
	            if (profitEle != null)
	            {
		            profitEle.SetAttributeValue(ATTR_RATE, _estData.Prm.Profit.ToString(@"F3"));
		            profitEle.SetAttributeValue(ATTR_AMOUNT, dbl.ToString(@"F2"));
	            }
            }
			// Permits, deductible and non-recoverable depreciation are written only when nonzero.
			// The labor, BSC, allowance, contractor cost and payment totals are always written.
			dbl = SysMath.Round(_rt.PermitAndFeesTotal, 2);
			if (SysMath.CompareDoubles(dbl, 0.0) != 0)
			{
				_sumTotalsElement.SetAttributeValue(ATTR_PERMITS, dbl.ToString(@"F2"));
			}

            _sumTotalsElement.SetAttributeValue(ATTR_TOTAL_CONT_COSTS, _rt.TotalContractorCostsTotal.ToString(@"F2"));
            if (SysMath.CompareDoubles(_deductible, 0) != 0)
			{
				_sumTotalsElement.SetAttributeValue(ATTR_DEDUCTIBLE, _deductible.ToString(@"F2"));
			}

			dbl = SysMath.Round(_rt.NonRecovererableDeprecTotal, 2);
			if (SysMath.CompareDoubles(dbl, 0.0) != 0)
			{
				_sumTotalsElement.SetAttributeValue(ATTR_NON_RECOV_DEPR, dbl.ToString(@"F2"));
			}
			// totalPayment keeps the signed value and netPayment is clamped at zero. A net of
			// -125.40 gives totalPayment "-125.40" and netPayment "0.00".
			dbl = SysMath.Round(_rt.NetContractorPaymentTotal, 2);
            _sumTotalsElement.SetAttributeValue(ATTR_TOTAL_PAYMENT, dbl.ToString(@"F2"));
            dbl = SysMath.AtLeastZero(dbl);
			_sumTotalsElement.SetAttributeValue(ATTR_NET_PAYMENT, dbl.ToString(@"F2"));
		}

		/// <summary>
		/// For each sales tax, by its index in SalesTaxes, writes the contractor-supplied tax
		/// amount labeled with the tax Type plus " On Supplies". Null entries are skipped but still
		/// use up their index, so indexes stay aligned with the totals. The MATERIAL_TAXES
		/// container is created only if some amount is nonzero.
		/// </summary>
		private void ExportTaxOnSupplies() 
		{
			Element taxElement = null;
			for (int i = 0, count = _estData.Prm.SalesTaxes.Count; i < count; ++i)
			{
				SalesTaxDoc taxDoc = _estData.Prm.SalesTaxes[i];
				if (taxDoc != null)
				{
					double taxAmt = SysMath.Round(this._rt.GetSalesTaxContSuppliedAmountTotalByTax(i), 2);
					if (SysMath.CompareDoubles(taxAmt, 0.0) != 0)
					{
						if (taxElement == null)
						{
							taxElement = CreateElement(_sumElement, ELE_MATERIAL_TAXES);
						}
						this.ExportTax(taxElement, taxDoc.Type + ON_SUPPLIES_POSTFIX, taxDoc.Rate, taxAmt);
                    }
                }
			}
		}

		/// <summary>
		/// Like ExportTaxOnSupplies, but for non-material amounts. Taxes that apply only to
		/// materials are skipped, and the rows go into NON_MAT_TAXES.
		/// </summary>
		private void ExportNonMatTaxes() 
		{
			Element taxElement = null;
			for (int i = 0, count = _estData.Prm.SalesTaxes.Count; i < count; ++i)
			{
				SalesTaxDoc taxDoc = _estData.Prm.SalesTaxes[i];
				if (taxDoc != null)
				{
					if (!taxDoc.IsMaterialOnlyTax())
					{
						double taxAmt = SysMath.Round(this._rt.GetSalesTaxNonMaterialAmountTotalByTax(i), 2);
						if (SysMath.CompareDoubles(taxAmt, 0.0) != 0)
						{
							if (taxElement == null)
							{
								taxElement = CreateElement(_sumElement, ELE_NON_MAT_TAXES);
							}
							this.ExportTax(taxElement, taxDoc.Type, taxDoc.Rate, taxAmt);
						}
					}
				}
			}
		}

		/// <summary>
		/// The MATERIAL_TAXES_NO_RB container is appended unconditionally, unlike the other tax
		/// blocks, so it can appear with no children. Up to two entries follow: the
		/// non-contractor-supplied and the contractor-supplied material tax on add-ons. Each is
		/// written only if it is nonzero after rounding to cents.
		/// </summary>
		private void ExportMatTaxOnOP() 
		{
			Element taxElement = CreateElement(_sumElement, ELE_MATERIAL_TAXES_NO_RB);
			double taxAmt = SysMath.Round(_rt.GetSalesTaxNCSDivMatOnAddonsAmountTotalByFilter(@"ATN"), 2);
			if (SysMath.CompareDoubles(taxAmt, 0.0) != 0)
			{
				Element entryElement = CreateElement(taxElement, ELE_TAX_NO_RB);
				entryElement.SetAttributeValue(ATTR_DESC, MAT_TAX_ON_OP);
				entryElement.SetAttributeValue(ATTR_AMOUNT, taxAmt.ToString(@"F2"));
			}
			taxAmt = SysMath.Round(_rt.GetSalesTaxCSDivMatOnAddonsAmountTotalByFilter(@"ATN"), 2);
			if (SysMath.CompareDoubles(taxAmt, 0.0) != 0)
			{
				Element entryElement = CreateElement(taxElement, ELE_TAX_NO_RB);
				entryElement.SetAttributeValue(ATTR_DESC, MAT_TAX_ON_SUPPLIES_ON_OP);
				entryElement.SetAttributeValue(ATTR_AMOUNT, taxAmt.ToString(@"F2"));
			}
		}

		/// <summary>
		/// Per non-material-only tax, writes the add-on (O&amp;P) tax amount as a TAX_NO_RB entry,
		/// which carries a description and amount but no rate. A tax of Type "State" is labeled
		/// "State, Tax on O&amp;P".
		/// </summary>
		private void ExportNonMatTaxOnOP() 
		{
			Element taxElement = null;
			for (int i = 0, count = _estData.Prm.SalesTaxes.Count; i < count; ++i)
			{
				SalesTaxDoc taxDoc = _estData.Prm.SalesTaxes[i];
				if (taxDoc != null)
				{
					if (!taxDoc.IsMaterialOnlyTax())
					{
						double taxAmt = SysMath.Round(_rt.GetSalesTaxAddonsAmountTotalByTax(i), 2);
						if (SysMath.CompareDoubles(taxAmt, 0.0) != 0)
						{
							if (taxElement == null)
							{
								taxElement = CreateElement(_sumElement, ELE_NON_MAT_TAXES_NO_RB);
							}
							Element taxEntryElement = CreateElement(taxElement, ELE_TAX_NO_RB);
							taxEntryElement.SetAttributeValue(ATTR_DESC, taxDoc.Type + ", " + TAX_ON_OP_DESC);
							taxEntryElement.SetAttributeValue(ATTR_AMOUNT, taxAmt.ToString(@"F2"));
						}
					}
				}
			}
		}

		/// <summary>
		/// The materials section is filled in a fixed order: the material rows, the misc materials,
		/// the per-tax sales taxes, then a totals element. The totals element is always last.
		/// </summary>
		private void ExportMaterialsSection()
		{
			_matElement = CreateElement(_docElement, ELE_MATERIALS_SECTION);

			ExportMaterials();
			ExportMiscItemsMat();
			ExportMaterialsSectionTaxes();

			Element matTotalsElement = CreateElement(_matElement, ELE_MATERIAL_TOTALS);

			// Retail material comes from the subtotal accumulator. The material total is the
			// report's non-contractor-supplied total including tax, so the two figures are not
			// expected to match.
			double dblRetail = this.GetFromSubtotalAccum(ABID.R_MAT);
            matTotalsElement.SetAttributeValue(ATTR_RETAIL_MATERIAL, dblRetail.ToString(@"F2"));
			double dblTotal = this._rt.NonContSuppliedTotalWithTax;
			matTotalsElement.SetAttributeValue(ATTR_MATERIAL_TOTAL, dblTotal.ToString(@"F2"));
		}

		/// <summary>
		/// Tax amounts come from the accumulator per tax index via GetNCSTaxAmt rather than from
		/// the report totals. The SALES_TAXES container is created only when some amount is
		/// nonzero.
		/// </summary>
		private void ExportMaterialsSectionTaxes()
		{
			Element taxElement = null;
			for (int i = 0, count = _estData.Prm.SalesTaxes.Count; i < count; ++i)
			{
				SalesTaxDoc taxDoc = _estData.Prm.SalesTaxes[i];
				if (taxDoc != null)
				{
					// for each taxtype, create a <TAX> entry in the matials section...
					double taxAmt = this.GetNCSTaxAmt(i);
					if (SysMath.CompareDoubles(taxAmt, 0.0) != 0)
					{
						if (taxElement == null)
						{
							taxElement = CreateElement(_matElement, ELE_SALES_TAXES);
						}
						this.ExportTax(taxElement, taxDoc.Type, taxDoc.Rate, taxAmt);
					}
				}
			}
		}

		/// <summary>
		/// Shared row writer for TAX elements: the rate is written with three decimals and the
		/// amount with two.
		/// </summary>
		private void ExportTax(Element parentEle, [NotNull] string taxDesc, double taxRate, double taxAmt) 
		{
			Element taxEle = CreateElement(parentEle, ELE_TAX);
			taxEle.SetAttributeValue(ATTR_DESC, taxDesc);
			taxEle.SetAttributeValue(ATTR_RATE, taxRate.ToString(@"F3"));
			taxEle.SetAttributeValue(ATTR_AMOUNT, taxAmt.ToString(@"F2"));
		}

		/// <summary>
		/// BSC items are listed only when the labor cost model is BSC and the BSC total is
		/// positive. Otherwise no container is created and ExportBSC is never reached.
		/// </summary>
		private void ExportBSCs() 
        {
            double dblBscTotal = _rt.BSCTotal;
            if (_estData.Prm.LaborCostModel == LCMChoice.BSC && dblBscTotal > 0)
            {
                _bscsElement = CreateElement(_laborElement, ELE_BASE_SERVICE_CHARGE_ITEMS);

                ContractorLabComponentsDoc icomps = _estData.Components.ContractorLabComponents;
                // Every contractor labor component is offered to ExportBSC, which filters out
                // those that don't apply or have a zero amount.
                foreach (ComponentDoc iComp in icomps)
                {
                    this.ExportBSC(iComp);
                }
                _bscsElement.SetAttributeValue(ATTR_TOTAL_AMOUNT, dblBscTotal.ToString(@"F2"));
            }
        }

        /// <summary>
        /// For each summary sum, multiplies the transfer item's non-component,
        /// non-contractor-supplied material per unit by the summary quantity and rounds to cents.
        /// For example, 3.125 × 4 gives "12.50". Only nonzero totals get a MISC_MATERIAL row. The
        /// MISC_MATERIALS container itself is always created.
        /// </summary>
        private void ExportMiscItemsMat() 
		{
			_matMiscElement = CreateElement(_matElement, ELE_MATERIALS_MISC);

			SumItemDoc sumItem;
			LaborMinimumVirtualizor lmv = _projAmounts.LaborMinimumVirtualizor;
			if (lmv.GetFirstSum(null, null, null, null, 0, out sumItem) && sumItem != null)
			{
				do
				{
				    SummaryItemInfo summaryItemInfo;
				    if( _projAmounts.SummaryItemList.TryGetValue( sumItem.ID, out summaryItemInfo ) )
				    {
				        TransferItemDoc trItemDoc;
				        // A null activity is passed here, whereas ExportItem looks the transfer
				        // item up per activity.
				        if( _projAmounts.LaborMinimumVirtualizor.GetTransferItemFromSum( sumItem, null, out trItemDoc ) )
				        {
				            double dblMiscTotal = SysMath.Round(trItemDoc.NonComponentNonContractorSuppliedMaterial * summaryItemInfo.Qty, 2);
				            if (SysMath.CompareDoubles(dblMiscTotal, 0.0) != 0)
				            {
				                Element miscItemElement = CreateElement(_matMiscElement, ELE_MATERIAL_MISC);
				                miscItemElement.SetAttributeValue(ATTR_DESC, sumItem.Desc);
				                miscItemElement.SetAttributeValue(ATTR_TOTAL, dblMiscTotal.ToString(@"F2"));
				            }
				        }
				    }
				} while (_projAmounts.LaborMinimumVirtualizor.GetNextSum(null, null, null, null, 0, sumItem, out sumItem) && sumItem != null);
			}
		}

		/// <summary>
		/// Lists only material components that are present in ComponentList and not contractor
		/// supplied. The extended total is written with three decimals while cost and quantity use
		/// two.
		/// </summary>
		private void ExportMaterials() 
		{
			MatComponentsDoc mcomps = _estData.Components.MatComponents;
			ComponentInfo compInfo;
			foreach (ComponentDoc icomp in mcomps)
			{
				if (_projAmounts.ComponentList.TryGetValue(icomp.ID, out compInfo) && !icomp.ContractorSupplied)
				{
					Element matEle = CreateElement(_matElement, ELE_MATERIAL_ITEM);
					matEle.SetAttributeValue(ATTR_COMP_CODE, icomp.Code);
					matEle.SetAttributeValue(ATTR_DESC, icomp.Desc);
					// The quantity includes split and replaced quantities (upSplit and
					// includeReplaced true) and is not a no-RB figure (noRb false).
					matEle.SetAttributeValue(ATTR_QUANTITY, compInfo.GetQty(/*upSplit*/true, /*includeReplaced*/true, /*noRb*/false).ToString(@"F2"));
					matEle.SetAttributeValue(ATTR_UNITS, icomp.Unit);
					matEle.SetAttributeValue(ATTR_COST, icomp.Base.ToString(@"F2"));
					matEle.SetAttributeValue(ATTR_PRICE_CHANGED, icomp.PriceModified ? @"1" : @"0");
					matEle.SetAttributeValue(ATTR_TOTAL, compInfo.ExtendedAmount.ToString(@"F3"));
				}
			}
		}

		/// <summary>
		/// Asks the subtotal accumulator for the non-contractor extended amount. Both the labor
		/// section total and the summary's totalLabor use it, so they always agree.
		/// </summary>
		private double GetLaborTotalForExport()
		{
			ABPair actAccum = GetSubtotalAccumABToValType();

			return GetValue(actAccum, new ABQuestion((int)RB.NC_EXTENDED_AMOUNT));
		}

		/// <summary>
		/// Builds the summary item's accumulator chain, widens it to all component types, and asks
		/// for extended hours.
		/// </summary>
		private double GetSumItemHours(string sumItemAnswer)
		{
			ABPair sumItemAccum = GetSummaryItemAccum(sumItemAnswer);
			AddToEnd(sumItemAccum, new ABPair(new ABQuestion((int)ABID.A_COMP_TYPE), new ABAnswer { AllAnswers = true }));

			return GetValue(sumItemAccum, new ABQuestion((int)RB.NC_EXTENDED_HOURS));
		}

		/// <summary>
		/// Reads any single value, chosen by its ABID, from the subtotal accumulator chain.
		/// </summary>
		private double GetFromSubtotalAccum(ABID abid)
		{
			ABPair actAccum = GetSubtotalAccumABToValType();

			return GetValue(actAccum, new ABQuestion((int)abid));
		}

		/// <summary>
		/// Returns 0.0 whenever the accumulator status is not OK, so a missing value prints as
		/// "0.00" instead of failing. On OK the result is unboxed as a double, so the accumulator
		/// must return a boxed double for these questions.
		/// </summary>
		private double GetValue(ABPair filter, ABQuestion question)
		{
			double val = 0.0;
			ABStatus status;
			object objValue;

			status = _projAB.GetValue(filter, question, out objValue);
			if (status == ABStatus.OK)
			{
				val = (double) objValue;
			}

			return val;
		}

		/// <summary>
		/// Starts a chain that selects one summary item's accumulation by key, such as "42-". A new
		/// chain is returned on every call, so callers can append their own pairs without affecting
		/// other queries.
		/// </summary>
		private static ABPair GetSummaryItemAccum(string sumItemAnswer)
		{
			ABPair sumItemAccum = new ABPair(new ABQuestion((int)ABID.A_1),
											 new ABAnswer(ACT.ACCUM_ACT));
			AddToEnd(sumItemAccum, new ABPair(new ABQuestion((int)ABID.A_JOINER),
											  new ABAnswer(0)));
			AddToEnd(sumItemAccum, new ABPair(new ABQuestion((int)ABID.A_ACCUM_ACT),
											  new ABAnswer(sumItemAnswer)));

			return sumItemAccum;
		}

		/// <summary>
		/// Builds the subtotal accumulator chain: category report grouping, all subtotals, all
		/// component types, and unarchiveable data ignored. Each call returns a new chain.
		/// </summary>
		private static ABPair GetSubtotalAccumABToValType()
		{
			ABPair actAccum = new ABPair(new ABQuestion((int)ABID.A_1), new ABAnswer(ACT.SUBTOT_ACCUM_SOURCE));
			AddToEnd(actAccum, new ABPair(new ABQuestion((int)ABID.A_REPORT_CATEGORIES), new ABAnswer((int)ReportGroup.Category)));
			AddToEnd(actAccum, new ABPair(new ABQuestion((int)ABID.A_REPORT_INCLUDING_SUBTOTALS), new ABAnswer { AllAnswers = true }));
			AddToEnd(actAccum, new ABPair(new ABQuestion((int)ABID.A_COMP_TYPE), new ABAnswer { AllAnswers = true }));
			AddToEnd(actAccum, new ABPair(new ABQuestion((int)ABID.A_SUBTOT_ACCUM_FILTER), new ABAnswer((int)ABRptSubtotAccumFilter.IgnoreUnarchiveableData)));

			return actAccum;
		}

		/// <summary>
		/// Walks to the last pair of the linked chain and attaches newPair there. Any pairs already
		/// linked after newPair remain attached.
		/// </summary>
		private static void AddToEnd(ABPair actAccum, ABPair newPair)
		{
			ABPair pair = actAccum;
			while (pair.Next != null)
			{
				pair = pair.Next;
			}
			pair.Next = newPair;
		}

		/// <summary>
		/// Builds a tax accumulator chain for one tax index across all component types, with
		/// unarchiveable data ignored, and asks for that tax's non-contractor-supplied amount.
		/// </summary>
		private double GetNCSTaxAmt(int taxIndex) 
		{
			ABPair actAccum = new ABPair(new ABQuestion((int)ABID.A_1), new ABAnswer(ACT.TAX_AMT_ACCUM));
			AddToEnd(actAccum, new ABPair(new ABQuestion((int)ABID.A_COMP_TYPE), new ABAnswer { AllAnswers = true }));
			AddToEnd(actAccum, new ABPair(new ABQuestion((int)ABID.A_SUBTOT_ACCUM_FILTER), new ABAnswer((int)ABRptSubtotAccumFilter.IgnoreUnarchiveableData)));
			AddToEnd(actAccum, new ABPair(new ABQuestion((int)ABID.TAX_ID), new ABAnswer(taxIndex)));

			return GetValue(actAccum, new ABQuestion((int)RB.T_TAX_NCS_AMT_PER_TAX));
		}

		/// <summary>
		/// Narrows the summary item chain by answering token1 with the Cost component type, then
		/// asks token2.
		/// </summary>
		private double GetSumItemValue(string sumID, ABID token1, ABID token2)
		{
			ABPair sumItemAccum = GetSummaryItemAccum(sumID);

			AddToEnd(sumItemAccum, new ABPair(new ABQuestion((int)token1), new ABAnswer(ComponentType.Cost)));

			return GetValue(sumItemAccum, new ABQuestion((int)token2));
		}

		/// <summary>
		/// Unlike GetSumItemHours, this chain also ignores unarchiveable data before asking for the
		/// extended amount.
		/// </summary>
		private double GetSumItemTotal(string sumID)
		{
			ABPair sumItemAccum = GetSummaryItemAccum(sumID);

			AddToEnd(sumItemAccum, new ABPair(new ABQuestion((int)ABID.A_COMP_TYPE), new ABAnswer { AllAnswers = true }));
			AddToEnd(sumItemAccum, new ABPair(new ABQuestion((int)ABID.A_SUBTOT_ACCUM_FILTER), new ABAnswer((int)ABRptSubtotAccumFilter.IgnoreUnarchiveableData)));

			return GetValue(sumItemAccum, new ABQuestion((int)RB.NC_EXTENDED_AMOUNT));
		}
	}
}
