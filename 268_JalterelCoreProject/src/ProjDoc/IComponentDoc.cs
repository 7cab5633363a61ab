using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Read-mostly view of a price list component. The Bsc members and LaborEfficiency are
    /// settable, while the price and burden data are read-only. Workers comp and fringe benefits
    /// come both as flat amounts and as percents.
    /// </summary>
    public interface IComponentDoc
    {
        /// <summary>
        /// Retrieve the info ID of the price list item.
        /// </summary>
        int ID { get; }
        /// <summary>
        /// Retrieve the company category of the item.
        /// </summary>
		string Code { get; }
        /// <summary>
        /// Retrieve the description of the item.
        /// </summary>
		string Desc { get; }
        /// <summary>
        /// Retrieve the unit of meacurement this item is calculated in.
        /// </summary>
        string Unit { get; }
        /// <summary>
        /// Retrieve the amount of money the item is worth before the markup.
        /// </summary>
		double Base { get; }
        /// <summary>
        /// Retrieve the labor markup of the item. 
        /// </summary>
		double LabMarkup { get; }
        /// <summary>
        /// Retrieve whether the service charge has tax applied to it. 
        /// </summary>
		bool Taxable { get; }
        /// <summary>
        /// Retrieve whether the service demand was provided by the contractor's labor force
        /// </summary>
        bool ContractorSupplied { get; }
        /// <summary>
        /// Set the base quanity of the service charge. 
        /// </summary>
        double BscQty { get; set; }
        /// <summary>
        /// Retrieve the description that will appear inside the Best Practice Statement. 
        /// </summary>
        string BscDesc { get; }
        /// <summary>
        /// Set whether the service charge applies to the contractor's service charge.
        /// </summary>
        bool BscApplies { get; set; }
        /// <summary>
        /// Set whether the service charge applied after the user's selection in establishing the service charge. 
        /// </summary>
        bool BscAppliesUserAnswer { get; set; }
        /// <summary>
        /// Set what the items labor efficiency level is.
        /// </summary>
        LaborEfficienciesType LaborEfficiency { get; set; }
        /// <summary>
        /// Retrieve whether the price of the item was modified. 
        /// </summary>
        bool PriceModified { get; }
        /// <summary>
        /// Retrieve whether the quanitiy of the item was modified.
        /// </summary>
        bool BscQtyModified { get; }
        /// <summary>
        /// Retrieve what type of Worker's compensation is tied into the item.
        /// </summary>
        WorkersCompType WorkersCompType { get; }
        /// <summary>
        /// Retrieve how much the Worker's compensation is modifying the price by.
        /// </summary>
        double WorkersCompAmount { get; }
        /// <summary>
        /// Retrieve by a flat rate the benefit a contractor receives from the customer. 
        /// </summary>
        double FringeBenefitsAmount { get; }
        /// <summary>
        /// Retrieve by a percent the benefit a contractor receives from the customer. 
        /// </summary>
        double FringeBenefitsPercent { get; }
        /// <summary>
        /// Retrieve the amount of money given to cover potential damage to the property. 
        /// </summary>
        double GeneralLiabilityPercent { get; }
        /// <summary>
        /// Retrieve the burdens and taxes that would be exerted current item. 
        /// </summary>
        IBurdenTaxesDoc BurdenTaxes { get; }
        /// <summary>
        /// Retrieve the fees the item falls under.
        /// </summary>
        string PLFeeTags { get; }
        /// <summary>
        /// Retrieve a collection based on the type of tag placed that will be assigned to the item. 
        /// </summary>
        List<TagNameAndValue> Tags { get; }
        /// <summary>
        /// Retrieve the PriceList ID originating from the PL Doc that the Component Doc is inheriting from. 
        /// </summary>
        string PLId { get; }
        /// <summary>
        /// Retrieve the amount of consumption the item has.
        /// </summary>
        double ConsumptionRate { get; }
    }
}
