/*
 * Lists the four join kinds: inner, left outer, full outer and right outer.
 */
namespace Core.Db.Database
{
    public enum JoinTypeEnum
    {
        Inner, LeftOuter, FullOuter, RightOuter
    }
}
