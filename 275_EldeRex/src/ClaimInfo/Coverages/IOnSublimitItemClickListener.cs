/*
 * Click callback that passes the clicked sublimit as a plain string.
 */
namespace EldeRex.ClaimInfo.Coverages
{
    public interface IOnSublimitItemClickListener
    {
        void OnClick(string sublimit);
    }
}
