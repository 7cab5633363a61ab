namespace Dradatia.Busi
{
    using System.IO;
    using System.Threading.Tasks;

    // http://stackoverflow.com/questions/285025/parameter-objects-or-methods
    public delegate Task<Stream> CreateStreamFromBucketAndPathAsyncDelegate(string bucket, string path, long fileLength);
}
