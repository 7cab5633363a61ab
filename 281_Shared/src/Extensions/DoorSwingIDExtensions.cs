/*
 * Maps the two DoorSwingID hands to their RS labels; any other value is shown by its enum name.
 */
using Sketch.Sys;
using Shared.Res;

namespace Shared.Extensions
{
	public static class DoorSwingIDExtensions
	{
		public static string DisplayString(this DoorSwingID id)
		{
			string result;
			switch (id)
			{
				case DoorSwingID.LeftHandSwing:
					result = RS.SKWOPEN_LEFT_HAND;
					break;
				case DoorSwingID.RightHandSwing:
					result = RS.SKWOPEN_RIGHT_HAND;
					break;
				default:
					result = id.ToString();
					break;
			}
			return result;
		}
	}
}
