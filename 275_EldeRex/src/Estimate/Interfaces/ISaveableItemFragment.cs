/*
 * Single parameterless call that asks the fragment to quick-save its item.
 */
namespace EldeRex.Estimate.Interfaces
{
    public interface ISaveableItemFragment
    {
        void QuickSaveItem();
    }
}
