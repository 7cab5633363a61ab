/*
 * Turns a DoorStyleID into its RS display label, with the enum name as the fallback for unlisted
 * values.
 */
using Sketch.Interface;
using Shared.Res;

namespace Shared.Extensions
{
	public static class DoorStyleIDExtensions
	{
		public static string DisplayString(this DoorStyleID id)
		{
			string result;
			switch (id)
			{
				// None is shown as the flat door style, not as an empty or "none" label.
				case DoorStyleID.None:
					result = RS.SKT_DS_FLAT;
					break;
				case DoorStyleID.Panel:
					result = RS.SKT_DS_PANEL;
					break;
				case DoorStyleID.French:
					result = RS.SKT_DS_FRENCH;
					break;
				case DoorStyleID.Louver:
					result = RS.SKT_DS_LOUVER;
					break;
				case DoorStyleID.HalfLouver:
					result = RS.SKT_DS_HALF_LOUVER;
					break;
				default:
					result = id.ToString();
					break;
			}
			return result;
		}
	}
}
