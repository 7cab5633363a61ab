/*
 * Name test that Uniquify.MakeUnique calls until it returns true.
 */
namespace Core.Sys {
    public delegate bool IsUniqueDelegate(string name);
}
