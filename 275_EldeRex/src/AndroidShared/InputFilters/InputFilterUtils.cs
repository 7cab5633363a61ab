/*
 * Builds project-name filters that upper-case input and cap its length at 14 characters for
 * profile code "2T", or 20 otherwise.
 */
using Android.Text;
using Android.Text.Method;

namespace EldeRex.AndroidShared.InputFilters
{
    public static class InputFilterUtils
    {
        public static IInputFilter[] GetProjectNameInputFilters(string profileCode)
        {
            return profileCode == "2T" ? new IInputFilter[] { new InputFilterLengthFilter(14), new InputFilterAllCaps() } : new IInputFilter[] { new InputFilterLengthFilter(20), new InputFilterAllCaps() };
        }
    }
}
