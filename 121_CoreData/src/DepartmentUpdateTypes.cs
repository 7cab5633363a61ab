/*
 * Lists the two ways department data can be updated: download or import.
 */
namespace Core.Data {
	public enum DepartmentUpdateTypes {
		Download,
		Import
	}
}
