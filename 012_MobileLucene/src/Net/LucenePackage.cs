/*
 * Declares a sealed class whose private constructor permits no outside instances.
 */
namespace Mobile.Lucene.Net
{
    public sealed class LucenePackage
    {
        private LucenePackage()
        {
        }
    }
}
