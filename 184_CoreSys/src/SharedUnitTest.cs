/*
 * NUnit assertion helpers that prefix each failure message with the calling function, in the form
 * "func : text". Every overload reduces to IsTrue. The double comparisons use SysMath.DoubleEQ,
 * optionally with an explicit eps. The object comparisons use obj1.Equals.
 */
using System;
using NUnit.Framework;

namespace Core.Sys
{
    public static class SharedUnitTest
    {
        public static void IsTrue(bool condition, string func, string text)
        {
            Assert.IsTrue(condition, $"{func} : {text}");
        }

        public static void IsFalse(bool condition, string func, string text)
        {
            IsTrue(!condition, func, text);
        }

        public static void AreEqual(double d1, double d2, string func, string text)
        {
            IsTrue(SysMath.DoubleEQ(d1, d2), func, text);
        }

        public static void AreEqual(double d1, double d2, double eps, string func, string text)
        {
            IsTrue(SysMath.DoubleEQ(d1, d2, eps), func, text);
        }

        public static void AreEqual(int u1, int u2, string func, string text)
        {
            IsTrue(u1 == u2, func, text);
        }

        public static void AreEqual(uint u1, uint u2, string func, string text)
        {
            IsTrue(u1 == u2, func, text);
        }

        public static void AreEqual(object obj1, object obj2, string func, string text)
        {
            // obj1 must not be null, because its Equals is called directly.
            IsTrue(obj1.Equals(obj2), func, text);
        }

        public static void AreNotEqual(object obj1, object obj2, string func, string text)
        {
            IsFalse(obj1.Equals(obj2), func, text);
        }

        public static void AreNotEqual(double d1, double d2, string func, string text)
        {
            // Uses SysMath.CompareDoubles rather than DoubleEQ. The values count as different when
            // the comparison is nonzero.
            IsTrue(SysMath.CompareDoubles(d1, d2) != 0, func, text);
        }
    }
}
