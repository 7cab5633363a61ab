/*
 * Labor component modes and workers' compensation methods, each with its first member at 0.
 */
namespace Jalterel.Core.Pricelist
{
	public enum LCMType
	{
		BSCOnly,
		MinimumsOnly,
		BothMinsBSC
	}

	public enum WorkersCompType
	{
		Percent,
		Amount
	}
}
