using Jalterel.Core.Pricelist;
using System.Collections.Generic;

namespace Jalterel.Core.Project.ProjDoc
{
	// <Component Id="1" Code="HURR" Desc="String" Unit="EA" Base="600" LabMarkup = "234.56"
	//    Taxable = "true" ContractorSupplied="false" BscQty="1.234" BscDesc="big desc" BscAppliesUserAnswer="true"
	//    BscApplies="true" LaborEfficiency="2" PriceModified="true"/>
    public interface IComponentDoc
	{
		/// <summary>
		/// One price component. The attributes are persisted as in the example above, so renaming
		/// members changes the file format.
		/// </summary>
		int ID { get; set; }
		string Code { get; set; }
		string Desc { get; set; }
		string Unit { get; set; }
		double Base { get; set; }
		double LabMarkup { get; set; }
		bool Taxable { get; set; }
		bool ContractorSupplied { get; set; }
		double BscQty { get; set; }
		string BscDesc { get; set; }
		bool BscApplies { get; set; }
		bool BscAppliesUserAnswer { get; set; }
		LaborEfficienciesType LaborEfficiency { get; set; }
		bool PriceModified { get; set; }
		/// <summary>
		/// Marks a user-edited quantity so that it is not recalculated.
		/// </summary>
		bool BscQtyModified { get; set; }

		// <Comp Type="EQU" WorkersComp="..." FringeBenefit="..." FringeAmount="...", GeneralLiabilityPercent="..."/>		
		WorkersCompType WorkersCompType { get; set; } // WorkersComp
		/// <summary>
		/// The XML names in the trailing comments differ from the member names; keep that mapping
		/// when serializing.
		/// </summary>
		double WorkersCompAmount { get; set; }        // FringeAmount
		double FringeBenefitsAmount { get; set; }     // FringeBenefit
		double FringeBenefitsPercent { get; set; }    // FringeBenefitP

		double GeneralLiabilityPercent { get; set; }  // GeneralLiabilityPercent

		// FORB uses the ordering in the list
		IBurdenTaxesDoc BurdenTaxes { get; }

		/// <summary>
		/// Raw fee tags from the price list, before they are converted into Tags.
		/// </summary>
		string PLFeeTags { get; set; }                         // this is the raw data from the PL file

		List<TagNameAndValue> Tags { get; set; }               // [EIR] Feetags from PL file converted with the FeeTag definition
		string PLId { get; set; }                              // [EIR] This is the ID within the Priceset file
	}
}
