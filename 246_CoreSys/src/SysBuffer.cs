/*
 * Compares two byte arrays by their content rather than by reference.
 */
namespace Core.Sys {
    /// <summary>
    /// A collection of static utility functions for manipulating byte buffers.
    /// </summary>
    public class SysBuffer {
        /// <summary>
        /// Two nulls count as equal and one null as unequal; otherwise the lengths must match and
        /// every byte must match, so {1,2} against {1,3} fails at index 1.
        /// </summary>
        public static bool ByteArraysAreEqual(byte[] bArray1, byte[] bArray2) {
            if (bArray1 == null && bArray2 == null) {
                return true;
            }
            if (bArray1 == null || bArray2 == null) {
                return false;
            }
            int len = bArray1.Length;
            if (len != bArray2.Length) {
                return false;
            }
            for (int i = 0; i < len; i++) {
                if (bArray1[i] != bArray2[i]) {
                    return false;
                }
            }
            return true;
        }
    }
}
