/*
 * Flag values 1 and 2 combine by bitwise OR, so having both set gives 3.
 */
using System;

namespace Core.Sys {
    [Flags]
    public enum ClassReview {
        WrongArchLevel = 1,
        ContainsLegacyCode = 2,
    }
}
