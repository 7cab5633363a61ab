// Stand-in, written for this project: DevExpress.Data enums that the project's code names.
// Not the vendor's code.

namespace DevExpress.Data {
	public enum EditingModeEnum { Start, End }
}
