/*
 * A line item passed between the spreadsheet and the sketch. It carries reference IDs tying it to
 * an item, a summary item and a group, estimate fields such as quantity, depreciation, salvage and
 * tax flags, and sketch class, group and algorithm fields. It also has a sketch options store,
 * pricing helpers and a clone.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;

namespace Sketch.Interface {
	public interface ISketchTransferItemDoc {
		Int32 RefItemID { get; set; }
		Int32 RefSumItemID { get; set; }
		Int32 RefGrpID { get; set; }
		String Code { get; }
		String Cat { get; set; }
		String Sel { get; set; }
		String Act { get; set; }
		String Calc { get; set; }
		String Unit { get; set; }
		String Desc { get; set; }
		String SKU { get; set; }
		Double Qty { get; set; }
		Double Deprec { get; set; }
		DeprecType DeprecType { get; }
		SalvageType SalvageType { get; }
		Double SalvageAmount { get; set; }
		Boolean PaidIfIncurred { get; set; }
		Boolean Taxable { get; set; }
		Boolean OPable { get; }
		Boolean Homeowner { get; set; }
		Boolean CreditItem { get; set; }
		Boolean Green { get; set; }
		Int32 SketchClass { get; set; }
		Int32 SketchGroup { get; set; }
		Int32 SketchAlgorithmType { get; set; }
		String SketchOptions { get; set; }
		/// <summary>
		/// Options are exposed both as the SketchOptions string and as a key-to-value dictionary,
		/// with GetSketchOption and SetSketchOption working by key.
		/// </summary>
		Dictionary<string, string> SketchOptionsList { get; }
		string GetSketchOption(string optionKey);
		void SetSketchOption(string optKey, string optValue);
		SearchResultItem SearchResultItem { get; }
		SearchResultItem MILRetiredInfo { get; }

		Core.Data.Estimation.ItemType Type { get; }
		Int32 CustomItemID { get; set; }
		bool IsFromMIL { get; }
		/// <summary>
		/// Both price helpers take an act string and decimal places explicitly; the extended price
		/// also takes its own qty, so it need not use Qty.
		/// </summary>
		double GetUnitPrice(string act, int numDecPlaces);
		double GetExtendedPrice(string act, double qty, int numUnitPriceDecPlaces);
		/// <summary>
		/// SketchClone returns the interface type rather than object.
		/// </summary>
		ISketchTransferItemDoc SketchClone();
		Core.Data.Estimation.ItemAvailabilityType Availability { get; set; }
		ItemDef2 ItemDef { get; }
	};
}
