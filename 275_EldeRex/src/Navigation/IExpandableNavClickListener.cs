/*
 * Click callback with the item position, its section and its position within that section.
 */
namespace EldeRex.Navigation
{
    public interface IExpandableNavClickListener
    {
        void OnNavItemClicked(int itemPosition, int section, int sectionPosition);
    }
}
