/*
 * Copies a room's two settings flags, InventoryTemplateVisible and HasOpened, onto the destination
 * settings.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class RoomSettingsDocExtensions
    {
        public static void CopyTo(this IRoomSettingsDoc source, IRoomSettingsDoc dest)
        {
            dest.InventoryTemplateVisible = source.InventoryTemplateVisible;
            dest.HasOpened = source.HasOpened;
        }
    }
}
