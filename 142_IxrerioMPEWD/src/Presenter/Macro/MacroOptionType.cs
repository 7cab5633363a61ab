/*
 * Names thirteen macro option kinds, with implicit values from LineItems = 0 through
 * ConstructionFencing = 12.
 */
namespace Ixrerio.MP.EWD.Presenter.Macro
{
	public enum MacroOptionType
	{
		LineItems,
		Electrical,
		Plumbing,
		Insulation,
		HVAC,
		ConstructionWall,
		ConstructionFooting,
		ConstructionFloor,
		ConstructionRoof,
		ConstructionRoofWall,
		ConstructionStaircase,
		ConstructionDeck,
		ConstructionFencing
	}
}
