/*
 * Maps a DoorTypeID to its RS display label for the seven handled door types, falling back to the
 * enum name for anything else.
 */
using Sketch.Interface;
using Shared.Res;

namespace Shared.Extensions
{
	public static class DoorTypeIDExtensions
	{
		public static string DisplayString(this DoorTypeID id)
		{
			string result;
			switch (id)
			{
				// None stands for an ordinary door here, so it gets the STANDARD resource.
				case DoorTypeID.None:
					result = RS.STANDARD;
					break;
				case DoorTypeID.Bifold:
					result = RS.SKT_DT_BIFOLD;
					break;
				case DoorTypeID.Sliding:
					result = RS.SKT_DT_SLIDING;
					break;
				case DoorTypeID.Dutch:
					result = RS.SKT_DT_DUTCH;
					break;
				case DoorTypeID.Pocket:
					result = RS.SKT_DT_POCKET;
					break;
				case DoorTypeID.Overhead:
					result = RS.SKT_DT_OVERHEAD;
					break;
				case DoorTypeID.Gate:
					result = RS.SKT_DT_GATE;
					break;
				default:
					result = id.ToString();
					break;
			}
			return result;
		}
	}
}
