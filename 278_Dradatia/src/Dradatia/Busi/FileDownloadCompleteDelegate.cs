namespace Dradatia.Busi
{
    // http://stackoverflow.com/questions/285025/parameter-objects-or-methods
    public delegate void FileDownloadCompleteDelegate(string bucket, string path);
}
