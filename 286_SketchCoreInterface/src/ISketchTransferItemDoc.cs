/*
 * Describes one transfer line item through reference IDs, code and category text, quantity and
 * amount values, flags, sketch classification numbers and sketch options. The options appear both
 * as one string and as a key-to-value dictionary, with GetSketchOption and SetSketchOption for
 * single keys. Prices are requested through methods that take an action string and decimal place
 * counts, not read from a property.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public interface ISketchTransferItemDoc
    {
        int RefItemID { get; set; }
        int RefSumItemID { get; set; }
        int RefGrpID { get; set; }

        /// <summary>
        /// Code and OPable have getters only, so callers cannot set them through this interface.
        /// </summary>
        string Code { get; }
        string Cat { get; set; }
        string Sel { get; set; }
        string Act { get; set; }

        string Calc { get; set; }
        string Unit { get; set; }
        string Desc { get; set; }
        string SKU { get; set; }
        double Qty { get; set; }
        double Deprec { get; set; }
        double SalvageAmount { get; set; }

        bool PaidIfIncurred { get; set; }
        bool Taxable { get; set; }
        bool OPable { get; }
        bool Homeowner { get; set; }
        bool CreditItem { get; set; }
        bool Green { get; set; }

        int SketchClass { get; set; }
        int SketchGroup { get; set; }
        int SketchAlgorithmType { get; set; }

        string SketchOptions { get; set; }
        Dictionary<string, string> SketchOptionsList { get; }

        string GetSketchOption(string optionKey);
        void SetSketchOption(string optKey, string optValue);

        int CustomItemID { get; set; }

        bool IsFromMIL { get; }

        double GetUnitPrice(string act, int numDecPlaces);

        double GetExtendedPrice(string act, double qty, int numUnitPriceDecPlaces);

        /// <summary>
        /// Returns a new ISketchTransferItemDoc, and the contract does not say how deep the copy
        /// goes.
        /// </summary>
        ISketchTransferItemDoc SketchClone();

        bool IsAvailabitityTypeUpgradeAssociation { get; }

	    bool IsTransferItemTypeNote { get; }
	    bool IsTransferItemTypeImage { get; }
	    bool IsTransferItemTypeSound { get; }

	    IItemDef2 ItemDef { get; }
    }
}
