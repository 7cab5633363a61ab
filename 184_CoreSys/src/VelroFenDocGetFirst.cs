namespace Core.Sys
{
    /// <summary>
    /// Iterates over documents of a given type.
    /// </summary>
    public interface VelroFenDocGetFirst<T> where T : XactDoc
    {
        /// <summary>
        /// GetFirst returns the first document in out; GetNext moves the same reference to the next
        /// one. Each returns false when there is none.
        /// </summary>
        bool GetFirst(out T doc);

        bool GetNext(ref T doc);
    }
}
