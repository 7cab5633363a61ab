/*
 * Names tab indexes zero through six and defines a presenter that gets and sets its selected tab
 * by integer index.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
    public enum TabIndex
    {
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6
    }

    public interface ITabbedClaimManagerPresenter : IClaimManagerPresenter
    {
        void SetSelectedIndex(int index);

        int GetSelectedIndex();
    }
}
