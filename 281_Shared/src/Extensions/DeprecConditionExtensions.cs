/*
 * Maps each DeprecCondition value to a depreciation-use label in the RS resources for display. Any
 * value not listed falls back to its enum name.
 */
using Shared.Res;
using Jalterel.Core.Pricelist;

namespace Shared.Extensions
{
	public static class DeprecConditionExtensions
	{
		public static string DisplayString(this DeprecCondition type)
		{
			string result;
			switch (type)
			{
				case DeprecCondition.Normal:
					result = RS.DEPREC_USE_NORMAL;
					break;
				case DeprecCondition.Light:
					result = RS.DEPREC_USE_LIGHT;
					break;
				case DeprecCondition.Heavy:
					result = RS.DEPREC_USE_HEAVY;
					break;
				case DeprecCondition.New:
					result = RS.DEPREC_USE_NEW;
					break;
				// InsurerReplaced is looked up under the shortened INS_REPLACED resource key.
				case DeprecCondition.InsurerReplaced:
					result = RS.DEPREC_USE_INS_REPLACED;
					break;
				default:
					result = type.ToString();
					break;
			}
			return result;
		}
	}
}
