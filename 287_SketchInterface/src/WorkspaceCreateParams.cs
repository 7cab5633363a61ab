/*
 * Carries a view ID and three boolean flags, fixed at construction; a default instance has ID 0
 * and every flag false.
 */
namespace Sketch.Interface
{
    public struct WorkspaceCreateParams
    {
        public int ViewID { get; }
        public bool ShowMenu { get; }
        public bool NoItems { get; }
        public bool NoPhotos { get; }

        public WorkspaceCreateParams(int viewID, bool showMenu, bool noItems, bool noPhotos)
        {
            ViewID = viewID;
            ShowMenu = showMenu;
            NoItems = noItems;
            NoPhotos = noPhotos;
        }
    }
}
