namespace Core.Sys
{
    public static class SysBuffer
    {
        /// <summary>
        /// Two null arrays count as equal. A null array and an empty array count as different.
        /// </summary>
        public static bool ByteArraysAreEqual(byte[] bArray1, byte[] bArray2)
        {
            if (bArray1 == null && bArray2 == null)
            {
                // Both are nulls, hence they are same
                return true;
            }
            if (bArray1 == null || bArray2 == null)
            {
                // Only one of them is null, hence they are different
                return false;
            }
            if (bArray1.Length != bArray2.Length)
            {
                // Length are different, hence they are difference
                return false;
            }
            // Compares byte by byte and returns at the first difference. The time taken therefore
            // depends on where the arrays first differ.
            for (int i = 0; i < bArray1.Length; i++)
            {
                if (bArray1[i] != bArray2[i])
                {
                    // an offset is there where the byte arrays are different,
                    // they are different
                    return false;
                }
            }
            // Both the byte arrays are identical
            return true;
        }

        ///<summary>
        /// Combine two byte[] together
        ///</summary>
        public static byte[] Combine(byte[] first, byte[] second)
        {
            // Returns null only when both inputs are null. If exactly one is null, the result is a
            // copy of the other, never the same instance.
            if (first == null && second == null)
            {
                // Both are nulls, then both are null
                return null;
            }
            byte[] temp;
            if (first == null)
            {
                // First is null, then combined array is same as second array
                temp = new byte[second.Length];
                System.Buffer.BlockCopy(second, 0, temp, 0, second.Length);
            }
            else if (second == null)
            {
                // Second is null, then combined array is same as first array
                temp = new byte[first.Length];
                System.Buffer.BlockCopy(first, 0, temp, 0, first.Length);
            }
            else
            {
                // For example, lengths 3 and 2 give a 5-byte array, with the second array placed
                // starting at offset 3.
                temp = new byte[first.Length + second.Length];
                System.Buffer.BlockCopy(first, 0, temp, 0, first.Length);
                System.Buffer.BlockCopy(second, 0, temp, first.Length, second.Length);
            }
            return temp;
        }
    }
}
