/*
 * Names read, update and delete blob storage actions that can be used only inside this assembly.
 */
namespace Core.Db.Database {

internal enum BlobStorageActionEnum {
	Read = 0,
	Update = 1,
	Delete = 2,
}
}
