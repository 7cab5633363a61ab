/*
 * Click callback that carries only a flat item position, with no section.
 */
namespace EldeRex.Navigation
{
    public interface INavItemClickListener
    {
        void OnNavItemClicked(int itemPosition);
    }

}
