/*
 * Two action bar loading entry points: the normal one and the item-selected variant.
 */
namespace EldeRex.AndroidShared.Interfaces
{
    public interface IActionBarLoader
    {
        void LoadActionBar();

        void LoadItemSelectedActionBar();
    }
}
