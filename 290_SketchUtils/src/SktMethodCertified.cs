/*
 * Defines a repeatable attribute for constructors, methods and properties that carries a set of
 * review flags and one boolean. Each enum member is its own bit, so several findings combine in
 * one Review value; for example MethodTooLarge | NotThreadSafe is 1 + 16 = 17.
 */
using System;


namespace Sketch.Utils
{
    [AttributeUsage(
        AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property,
        AllowMultiple = true)]
    public sealed class SktMethodCertified : Attribute
    {
        /// <summary>
        /// Values set in the attribute usage are read back through reflection.
        /// </summary>
        private SktMethodReview _review;
        private bool _translateInBusi;

        public SktMethodReview Review { get { return _review; } set { _review = value; } }

        public bool TranslateInBusi { get { return _translateInBusi; } set { _translateInBusi = value; } }

        public SktMethodCertified()
        {
        }
    }

    /// <summary>
    /// Flags makes a combined value print as a comma-separated list of names instead of a bare
    /// number.
    /// </summary>
    [Flags]
    public enum SktMethodReview
    {
        MethodTooLarge = 0x00001,	// 1	
        ImproveReadability = 0x00002,	// 2	
        WrongArchLevel = 0x00004,	// 4	
        DuplicatesCode = 0x00008,	// 8	
        NotThreadSafe = 0x00010,	// 16	
        NotCultureSafe = 0x00020,	// 32	
        ContainsMonetaryCalculation = 0x00040,    // 64	
        ContainsLegacyCode = 0x00080,	// 128
        ImprovePerformance = 0x00100,	// 256
        UnitTestContainsFailure = 0x00200	// 512
    }
}
