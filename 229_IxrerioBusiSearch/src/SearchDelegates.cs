/*
 * Declares two callback signatures, one taking a message and one for search errors, plus a small
 * item record struct.
 */
namespace Ixrerio.Busi.Search
{
    using Core.Sys;

    public delegate void FirstSearchDelay(string message);

    public delegate void SearchErrorDelegate(string searchType, string searchURL, string details);

    public struct SearchItem
    {
        public int ItemID;

        [CanBeNull]
        public string Desc;

        [CanBeNull]
        public string CatCode;
    }
}
