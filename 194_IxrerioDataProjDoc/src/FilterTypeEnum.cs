/*
 * Filter choice where All is zero, the default for an unset field.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum FilterTypeEnum
	{
		All				= 0,
		RCBenefitsRemaining = 1,
	}
}
