/*
 * Three ways to add; Append is zero, the value of an unset field.
 */
namespace Ixrerio.MP.EWD.Model
{
    public enum GroupingAddMethod { Append, Insert, Attach }
}
