/*
 * Prepends "UserCode@" to the core state's Xact net address unless the user code is null or empty.
 */
namespace Core.Interface.ITables
{
    public static class ICoreStateExtensions
    {
        public static string GetXactNetAddressWithUserCode(this ICoreState coreState, out bool isTemporary)
        {
            return (string.IsNullOrEmpty(coreState.UserCode) ? "" : coreState.UserCode + "@") + coreState.GetXactNetAddress(out isTemporary);
        }
    }
}
