/*
 * Declares the two callback shapes for walking a sequence: first item, then each next.
 */
#region usings


#endregion

namespace Core.Sys.XactDocs
{
    #region delegates

    public delegate bool First<T>(out T first);
    public delegate bool Next<T>(T curr, out T next);

    #endregion
}
