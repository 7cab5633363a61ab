/*
 * Global switches set from a single integer by UpdateFlags: 1 turns on all seven that it sets, 2
 * to 7 turn on only the matching single switch, and any other value turns all seven off. Null,
 * empty, multi-element or null-first lists leave every flag unchanged.
 */
namespace Sketch.Busi {
	public static class WallIssuesFlags {
		public static bool AllOptionsActive = true;
		public static bool FreeWallsActive = true;
		public static bool GetAdjacentWallIDActive = true;
		public static bool MoveVertexActive = true;
		public static bool SnapMoveWallActive = true;
		public static bool BreakToolSnapActive = true;
		public static bool RevertToGoodIdsActive = true;
		public static bool AllowKevinsDangerousChangeActive = false;
		public static void UpdateFlags(System.Collections.Generic.List<object> data) {
			if(data == null || data.Count != 1 || data[0] == null) {
				return;
			}
			// Throws if the element is not a boxed int.
			int dataInt = (int)data[0];
			WallIssuesFlags.AllOptionsActive = dataInt == 1;
			WallIssuesFlags.FreeWallsActive = dataInt == 1 || dataInt == 2;
			WallIssuesFlags.GetAdjacentWallIDActive = dataInt == 1 || dataInt == 3;
			WallIssuesFlags.MoveVertexActive = dataInt == 1 || dataInt == 4;
			WallIssuesFlags.SnapMoveWallActive = dataInt == 1 || dataInt == 5;
			WallIssuesFlags.BreakToolSnapActive = dataInt == 1 || dataInt == 6;
			WallIssuesFlags.RevertToGoodIdsActive = dataInt == 1 || dataInt == 7;
		}
	}
}
