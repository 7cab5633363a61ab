/*
 * Internal set of three blob storage actions: read, update and delete.
 */
namespace Core.Db.Database
{
    internal enum BlobStorageActionEnum
    {
        Read, Update, Delete
    }
}
