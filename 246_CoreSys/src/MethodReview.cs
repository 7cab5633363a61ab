/*
 * Review marks as bit flags: each value is a distinct power of two, so MethodTooLarge |
 * DuplicatesCode gives 9 and each flag can still be tested on its own.
 */
using System;

namespace Core.Sys {
    [Flags]
    public enum MethodReview {
        MethodTooLarge = 1,
        ImproveReadability = 2,
        WrongArchLevel = 4,
        DuplicatesCode = 8,
        NotThreadSafe = 16,
        NotCultureSafe = 32,
        ContainsMonetaryCalculation = 64,
        ContainsLegacyCode = 128,
        ImprovePerformance = 256,
        UnitTestContainsFailure = 512
    }
}
