/*
 * Names the string case states; Unknown is zero, so it is the default.
 */
namespace Core.Db.Database {

public enum StringCaseEnum {
	Unknown = 0,
	Fixed = 1,
	Upper = 2,
}
}
