/*
 * Names the inner, left outer, full outer and right outer join kinds.
 */
namespace Core.Db.Database {

public enum JoinTypeEnum {
	Inner = 0,
	LeftOuter = 1,
	FullOuter = 2,
	RightOuter = 3,
}
}
