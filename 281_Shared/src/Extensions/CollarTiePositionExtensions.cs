/*
 * Maps a CollarTiePosition to its RS resource label for display, covering None and the four tie
 * heights from Bottom to ThreeQuarter.
 */
using Sketch.CoreEnumerations;
using Shared.Res;
using System;

namespace Shared.Extensions
{
	public static class CollarTiePositionExtensions
	{
		public static string DisplayString(this CollarTiePosition position)
		{
			string result;
			switch (position)
			{
				case CollarTiePosition.None:
					result = RS.NONE;
					break;
				case CollarTiePosition.Bottom:
					result = RS.BOTTOM;
					break;
				case CollarTiePosition.Quarter:
					result = RS.QUARTER;
					break;
				case CollarTiePosition.Half:
					result = RS.HALF;
					break;
				case CollarTiePosition.ThreeQuarter:
					result = RS.THREE_QUARTER;
					break;
				default:
					// An unlisted value shows the raw enum name instead of a resource string.
					result = position.ToString();
					break;
			}
			return result;
		}
	}
}
