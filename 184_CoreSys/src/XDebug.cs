using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Core.Sys
{
    public class XDebug
    {
        [Conditional("DEBUG")]
        [Conditional("UNIT_TESTS")]
        public static void Assert(bool condition, [NotNull] string message, bool throwUnitTestError)
        {
#if DEBUG || UNIT_TESTS
            if (NoDebugOnlyErrors) return;
#endif
        }

        [Conditional("DEBUG")]
        [Conditional("UNIT_TESTS")]
        public static void Assert(bool condition, bool throwUnitTestError)
        {
#if DEBUG || UNIT_TESTS
        if ( NoDebugOnlyErrors ) return;
#endif
        }

        public static bool NoDebugOnlyErrors = false;
    }
}
