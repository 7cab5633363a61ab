/*
 * Groups the three component lists for labor, material and equipment; each is read-only.
 */
namespace Jalterel.Core.Pricelist
{
    public interface IComponentsDoc
	{
        ILaborComponentsDoc LaborComponents { get; }
        IMaterialComponentsDoc MaterialComponents { get; }
        IEquipmentComponentsDoc EquipmentComponents { get; }
	}
}
