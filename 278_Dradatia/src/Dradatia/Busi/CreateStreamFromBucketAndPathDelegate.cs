namespace Dradatia.Busi
{
    using System.IO;

    // http://stackoverflow.com/questions/285025/parameter-objects-or-methods
    public delegate Stream CreateStreamFromBucketAndPathDelegate(string bucket, string path, long fileLength);
}
