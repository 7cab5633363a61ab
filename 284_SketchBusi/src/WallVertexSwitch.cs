/*
 * Serializable holder of three IDs: a wall, its original vertex and a new vertex.
 */
namespace Sketch.Busi {
	[System.Serializable]
	public class WallVertexSwitch {
		public Sketch.CoreEnumerations.SktID WallID { get; set; }
		public Sketch.CoreEnumerations.SktID OrigVertId { get; set; }
		public Sketch.CoreEnumerations.SktID NewVertId { get; set; }
	}
}
