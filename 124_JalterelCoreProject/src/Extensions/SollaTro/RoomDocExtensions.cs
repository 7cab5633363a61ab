/*
 * Copies a room's ID and name, then rebuilds its items, settings and images through the matching
 * CopyTo methods.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class RoomDocExtensions
    {
        public static void CopyTo(this IRoomDoc source, IRoomDoc dest)
        {
            dest.ID = source.ID;
            dest.Name = source.Name;

            source.Items.CopyTo(dest.Items);
            source.Settings.CopyTo(dest.Settings);
            source.Images.CopyTo(dest.Images);
        }
    }
}
