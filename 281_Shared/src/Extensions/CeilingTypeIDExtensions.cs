/*
 * Turns a CeilingTypeID into its user-facing label from the RS resource class, so the six named
 * ceiling shapes each show localized text.
 */
using Sketch.Sys;
using Shared.Res;

namespace Shared.Extensions
{
	public static class CeilingTypeIDExtensions
	{
		public static string DisplayString(this CeilingTypeID id)
		{
			string result;
			switch (id)
			{
				case CeilingTypeID.Box:
					result = RS.CEILING_TYPE_BOX;
					break;
				case CeilingTypeID.Stepped:
					result = RS.CEILING_TYPE_STEPPED;
					break;
				case CeilingTypeID.Sloped:
					result = RS.CEILING_TYPE_SLOPED;
					break;
				case CeilingTypeID.NonStandard:
					result = RS.CEILING_TYPE_NON_STANDARD;
					break;
				case CeilingTypeID.Peaked:
					result = RS.CEILING_TYPE_PEAKED;
					break;
				case CeilingTypeID.Tray:
					result = RS.CEILING_TYPE_TRAY;
					break;
				default:
					// Any value outside the six listed cases falls back to its enum member name,
					// or to its number if it has no name.
					result = id.ToString();
					break;
			}
			return result;
		}
	}
}
