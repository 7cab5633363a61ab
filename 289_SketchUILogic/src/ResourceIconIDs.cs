// Texture ids of the host's texture library that WorkspaceController names (DrawTerrain).
// Written by 289 from that caller: no version of the tree holds the class or the host's id
// values, and the host (IHost.GetSketchTexture) is not in the tree. Id 0 is "no texture"
// (Texture.Set returns on 0), so the terrain is drawn untextured until the host's id is known.
namespace Sketch.UI.Logic
{
	internal static class ResourceIconIDs
	{
		public const int ICON_ID_TERRAIN_GRASS02 = 0;
	}
}
