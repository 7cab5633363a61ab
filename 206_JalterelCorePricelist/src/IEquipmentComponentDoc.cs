/*
 * Equipment component that adds a unit and a price per unit.
 */
namespace Jalterel.Core.Pricelist
{
	public interface IEquipmentComponentDoc : IComponentDoc
	{
        string Unit { get; set; }
        double UnitPrice { get; set; }
	}
}
