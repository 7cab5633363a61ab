/*
 * Encrypts and decrypts streams with a 64-bit block cipher coded directly in this class. Each
 * 8-byte block is handled in place in the buffer: InitialPermutation, then sixteen Round calls
 * keyed by fixed constant pairs, then FinalPermutation. Encrypt reads 1024-byte chunks and, on the
 * first short read, pads to a multiple of 8 with zeros plus a final byte holding the pad length.
 * It then appends the trailer FF FF FF FF that EncryptionManager uses to recognise this format.
 * Decrypt stops at that trailer and drops as many trailing bytes as the last decrypted byte
 * states. Both methods raise a progress event per chunk with its byte count.
 */
using System.IO;


namespace Core.Sys
{
    /// <summary>
    /// Summary description for DESImplementation.
    /// </summary>
    public class DESImplementation : IEncryptor, IDecryptor
    {
        #region Events

        public event EncryptionProgressEventHandler EncryptProgress;

        /// <summary>
        /// The delegate is copied to a local first, so a handler removed on another thread between
        /// the null check and the call cannot lead to invoking null.
        /// </summary>
        protected void OnDecryptProgress(int bytes)
        {
            EncryptionProgressEventHandler handler = DecryptProgress;

            if (handler != null) handler(this, new EncryptionProgressEventArgs(bytes));
        }
        
        protected void OnEncryptProgress(int bytes)
        {
            EncryptionProgressEventHandler handler = EncryptProgress;

            if (handler != null) handler(this, new EncryptionProgressEventArgs(bytes));
        }

        #endregion

        #region Implementation

        public event EncryptionProgressEventHandler DecryptProgress;

        /// <summary>
        /// Blocks are decrypted independently with no chaining between them, so chunk boundaries at
        /// multiples of 8 do not affect the result; the input must be seekable for the Length and
        /// Position check below.
        /// </summary>
        public void Decrypt(Stream input, Stream output)
        {
            byte[] buffer = new byte[1024];
            bool finalBlock = false;
            
            while(!finalBlock)
            {
                int bytes = input.Read(buffer, 0, 1024);

                // the final block...

                if(bytes < 1024)
                {
                    // A short read means this chunk holds the last blocks followed by the 4
                    // trailer bytes, which are cut off before decrypting.
                    bytes = bytes - 4;
                    finalBlock = true;
                }
                else if(input.Length - input.Position == 4)
                {
                    // A full 1024-byte chunk is also final when only the trailer remains; for
                    // example, 1024 bytes of ciphertext plus the trailer ends here rather than on
                    // a later read that would return just the 4 trailer bytes.
                    finalBlock = true;
                }

                // do the decryption

                for (int i = 0; i < bytes; i = checked(i + 8))
                {
                    // Steps by 8 because each block is 8 bytes; the padding in Encrypt keeps the
                    // ciphertext length a multiple of 8.
                    DecryptBlock(buffer, i);
                }

                // strip out the padding on the final block

                if(finalBlock)
                {
                    // The last decrypted byte holds the pad count, 1 to 8. Example: a 5-byte
                    // plaintext gives a 12-byte file; the read returns 12, minus 4 leaves 8,
                    // buffer[7] is 3, and 5 bytes are written.
                    bytes = bytes - buffer[bytes - 1];
                }

                output.Write(buffer, 0, bytes);
 
                // Reports the plaintext bytes written for this chunk, after padding and trailer
                // removal.
                OnDecryptProgress(bytes);
            }
        }

        public void Encrypt(Stream input, Stream output)
        {
            byte[] buffer = new byte[1032];
            bool finalBlock = false;

            while (!finalBlock)
            {
                // A short read, including 0 when the input length is a multiple of 1024, starts
                // the padding step, so every encrypted stream ends with padding.
                int bytes = input.Read(buffer, 0, 1024);

                if (bytes < 1024)
                {
                    // paddingSize zeros are followed by one byte holding paddingSize + 1, so 1 to
                    // 8 bytes are always added and bytes becomes a multiple of 8: 5 gives 2 zeros
                    // plus 3 for 8 bytes, 8 gives 7 zeros plus 8 for 16, and 0 gives 7 zeros plus
                    // 8 for 8.
                    int paddingSize = 7 - (bytes % 8);                    
                    
                      for (int i = 0; i < paddingSize; i = checked(i + 1))
                        {
                          buffer[bytes++] = 0;
                        }

                      buffer[bytes++] = (byte) (++paddingSize);
                    finalBlock = true;
                }

                for (int i = 0; i < bytes; i = checked(i + 8))
                {
                    // Encrypts each 8-byte block in place, so the buffer holds ciphertext when it
                    // is written.
                    EncryptBlock(buffer, i);
                }

                output.Write(buffer, 0, bytes);

                OnEncryptProgress(bytes);
            }

            // The trailer IsDESEncrypted checks for, and the marker Decrypt relies on to find the
            // end of the ciphertext.
            output.WriteByte(0xff);
            output.WriteByte(0xff);
            output.WriteByte(0xff);
            output.WriteByte(0xff);
        }

        /// <summary>
        /// Rotates both halves right by one bit and runs the five BitSwap steps of
        /// InitialPermutation in reverse order, with the register roles exchanged. It then reorders
        /// bit pairs in every byte with SwapBitPairs. Finally it stores EAX into bytes 0 to 3 and
        /// EDX into bytes 4 to 7, low byte first, although InitialPermutation loaded EDX from bytes
        /// 0 to 3.
        /// </summary>
        private static void FinalPermutation(uint EAX, uint EDX, ref byte[] data, int offset)
        {
            EAX = (EAX >> 1) | (EAX << 31);
            EDX = (EDX >> 1) | (EDX << 31);

            BitSwap(ref EDX, ref EAX, 1, 0x55555555);
            BitSwap(ref EAX, ref EDX, 8, 0x00FF00FF);
            BitSwap(ref EDX, ref EAX, 2, 0x33333333);
            BitSwap(ref EAX, ref EDX, 16, 0x0000FFFF);
            BitSwap(ref EDX, ref EAX, 4, 0x0F0F0F0F);

            SwapBitPairs(ref EAX);
            SwapBitPairs(ref EDX);

            data[offset] = (byte)((EAX) & 0xFF);
            data[offset + 1] = (byte)((EAX >> 8) & 0xFF);
            data[offset + 2] = (byte)((EAX >> 16) & 0xFF);
            data[offset + 3] = (byte)((EAX >> 24) & 0xFF);
            data[offset + 4] = (byte)((EDX) & 0xFF);
            data[offset + 5] = (byte)((EDX >> 8) & 0xFF);
            data[offset + 6] = (byte)((EDX >> 16) & 0xFF);
            data[offset + 7] = (byte)((EDX >> 24) & 0xFF);
        }

        /// <summary>
        /// Loads the block as two little-endian words, bytes 0 to 3 into EDX and bytes 4 to 7 into
        /// EAX. It applies five BitSwap steps with shifts 4, 16, 2, 8 and 1, then passes both
        /// halves through ReverseBytes.
        /// </summary>
        private static void InitialPermutation(byte[] data, int offset, out uint EAX, out uint EDX)
        {
            EDX = (uint)(data[offset]) + ((uint)data[offset + 1] << 8) + ((uint)data[offset + 2] << 16) + ((uint)data[offset + 3] << 24);
            EAX = (uint)(data[offset + 4]) + ((uint)data[offset + 5] << 8) + ((uint)data[offset + 6] << 16) + ((uint)data[offset + 7] << 24);

            BitSwap(ref EAX, ref EDX, 4, 0x0F0F0F0F);
            BitSwap(ref EDX, ref EAX, 16, 0x0000FFFF);
            BitSwap(ref EAX, ref EDX, 2, 0x33333333);
            BitSwap(ref EDX, ref EAX, 8, 0x00FF00FF);
            BitSwap(ref EAX, ref EDX, 1, 0x55555555);

            ReverseBytes(ref EAX);
            ReverseBytes(ref EDX);
        }

        /// <summary>
        /// Exchanges the bits of reg1 at positions mask &lt;&lt; rot with the bits of reg2 at
        /// positions mask, and calling it twice with the same arguments restores both values.
        /// Example with rot 4 and mask 0x0F0F0F0F: the high nibble of every byte of reg1 trades
        /// places with the low nibble of the same byte of reg2.
        /// </summary>
        private static void BitSwap(ref uint reg1, ref uint reg2, int rot, uint mask)
        {
            uint TEMP = ((reg1 >> rot) ^ reg2) & mask;
            reg2 = reg2 ^ TEMP;
            reg1 = reg1 ^ (TEMP << rot);
        }

        /// <summary>
        /// Rebuilds reg from two rotations under complementary masks. Bits selected by 0x01FE01FE
        /// come from reg rotated left by 9, and the remaining bits, 0xFE01FE01, come from reg
        /// rotated right by 7.
        /// </summary>
        private static void ReverseBytes(ref uint reg)
        {
            uint TEMP = ((reg << 9) | (reg >> 23)) & 0x01FE01FE;
            reg = (((reg >> 7) | (reg << 25)) & 0xFE01FE01) | TEMP;
        }

        /// <summary>
        /// Within each byte, reverses the order of its four 2-bit pairs; for example, 0x1B (pairs
        /// 00 01 10 11) becomes 0xE4 (pairs 11 10 01 00).
        /// </summary>
        private static void SwapBitPairs(ref uint reg)
        {
            uint TMP1 = (reg << 6) & 0xC0C0C0C0;
            uint TMP2 = (reg << 2) & 0x30303030;
            uint TMP3 = (reg >> 2) & 0x0C0C0C0C;
            uint TMP4 = (reg >> 6) & 0x03030303;

            reg = TMP1 | TMP2 | TMP3 | TMP4;
        }

        /// <summary>
        /// Uses the same sixteen key pairs as EncryptBlock, in reverse order. As in EncryptBlock,
        /// odd-numbered calls update EAX from EDX and even-numbered calls update EDX from EAX.
        /// </summary>
        private static void DecryptBlock(byte[] data, int offset)
        {
            uint EAX,
                EDX;

            InitialPermutation(data, offset, out EAX, out EDX);

            Round(ref EAX, ref EDX, 52109105u, 322377252u);
            Round(ref EDX, ref EAX, 873269030u, 757150483u);
            Round(ref EAX, ref EDX, 20389134u, 252119824u);
            Round(ref EDX, ref EAX, 1025121818u, 68034069u);
            Round(ref EAX, ref EDX, 470104592u, 1057692473u);
            Round(ref EDX, ref EAX, 825428531u, 941040949u);
            Round(ref EAX, ref EDX, 522397986u, 85724463u);
            Round(ref EDX, ref EAX, 236267311u, 942615817u);
            Round(ref EAX, ref EDX, 708459057u, 85528086u);
            Round(ref EDX, ref EAX, 185875221u, 1059192895u);
            Round(ref EAX, ref EDX, 808855613u, 406463779u);
            Round(ref EDX, ref EAX, 436932903u, 756028715u);
            Round(ref EAX, ref EDX, 171906366u, 505817354u);
            Round(ref EDX, ref EAX, 1006768926u, 305543716u);
            Round(ref EAX, ref EDX, 1041053240u, 487659568u);
            Round(ref EDX, ref EAX, 909380653u, 34482987u);

            FinalPermutation(EAX, EDX, ref data, offset);

        }

        /// <summary>
        /// Odd-numbered calls update EAX from EDX and even-numbered calls update EDX from EAX;
        /// DecryptBlock repeats these key pairs last to first.
        /// </summary>
        private static void EncryptBlock(byte[] data, int offset)
        {
            uint EAX,
                EDX;

            InitialPermutation(data, offset, out EAX, out EDX);

            Round(ref EAX, ref EDX, 909380653u, 34482987u);
            Round(ref EDX, ref EAX, 1041053240u, 487659568u);
            Round(ref EAX, ref EDX, 1006768926u, 305543716u);
            Round(ref EDX, ref EAX, 171906366u, 505817354u);
            Round(ref EAX, ref EDX, 436932903u, 756028715u);
            Round(ref EDX, ref EAX, 808855613u, 406463779u);
            Round(ref EAX, ref EDX, 185875221u, 1059192895u);
            Round(ref EDX, ref EAX, 708459057u, 85528086u);
            Round(ref EAX, ref EDX, 236267311u, 942615817u);
            Round(ref EDX, ref EAX, 522397986u, 85724463u);
            Round(ref EAX, ref EDX, 825428531u, 941040949u);
            Round(ref EDX, ref EAX, 470104592u, 1057692473u);
            Round(ref EAX, ref EDX, 1025121818u, 68034069u);
            Round(ref EDX, ref EAX, 20389134u, 252119824u);
            Round(ref EAX, ref EDX, 873269030u, 757150483u);
            Round(ref EDX, ref EAX, 52109105u, 322377252u);

            FinalPermutation(EAX, EDX, ref data, offset);
        }

        /// <summary>
        /// A is reg2 XOR key1, and B is reg2 rotated right by 4 then XORed with key2. The low 6
        /// bits of each byte of A index tables 0, 2, 4 and 6, and those of B index tables 1, 3, 5
        /// and 7. The eight looked-up words are XORed into reg1 while reg2 is left unchanged. Shift
        /// binds tighter than &amp;, so A &gt;&gt; 8 &amp; 0x3f is bits 8 to 13 of A.
        /// </summary>
        private static void Round(ref uint reg1, ref uint reg2, uint key1, uint key2)
        {
            uint A = reg2 ^ key1;
            uint B = ((reg2 >> 4) | (reg2 << 28)) ^ key2;
            reg1 = reg1 ^ _sub[0, A & 0x3f];
            reg1 = reg1 ^ _sub[1, B & 0x3f];
            reg1 = reg1 ^ _sub[2, A >> 8 & 0x3f];
            reg1 = reg1 ^ _sub[3, B >> 8 & 0x3f];
            reg1 = reg1 ^ _sub[4, A >> 16 & 0x3f];
            reg1 = reg1 ^ _sub[5, B >> 16 & 0x3f];
            reg1 = reg1 ^ _sub[6, A >> 24 & 0x3f];
            reg1 = reg1 ^ _sub[7, B >> 24 & 0x3f];
		}

        #endregion

        #region Data

        /// <summary>
        /// Eight lookup tables of 64 words, one for each lookup in Round; every index is masked to
        /// 6 bits, so it always falls within 0 to 63.
        /// </summary>
        static readonly uint[,] _sub = new uint[8,64]
            {
                {268697664u, 0u, 64u, 268701760u, 268439616u, 266304u, 4096u, 64u, 262144u, 268697664u, 268701760u, 262144u, 268701696u, 268439616u, 268435456u, 4096u, 266240u, 268697600u, 268697600u, 262208u, 262208u, 268435520u, 268435520u, 268701696u, 4160u, 268439552u, 268439552u, 4160u, 0u, 266240u, 266304u, 268435456u, 64u, 268701760u, 4096u, 268435520u, 268697664u, 268435456u, 268435456u, 262144u, 268439616u, 64u, 262208u, 268439552u, 262144u, 4096u, 268701696u, 266304u, 268701760u, 4160u, 268435520u, 268701696u, 268439552u, 266240u, 266304u, 268697664u, 266240u, 268697600u, 268697600u, 0u, 4160u, 262208u, 0u, 268439616u},
                {69208066u, 67110912u, 67108864u, 69206018u, 2u, 2097152u, 2099202u, 69208064u, 2099200u, 69208066u, 67110914u, 2048u, 67110912u, 2u, 2097152u, 2099202u, 67108866u, 2097154u, 69208064u, 0u, 2048u, 67108864u, 69206018u, 2050u, 2097154u, 2099200u, 0u, 67108866u, 69206016u, 67110914u, 2050u, 69206016u, 0u, 69206018u, 2099202u, 2u, 69208064u, 2050u, 67110914u, 67108864u, 2050u, 67110912u, 2097152u, 69208066u, 69206018u, 2097152u, 67108864u, 2048u, 69206016u, 67110914u, 2u, 2099200u, 2097154u, 69208064u, 2099200u, 2097154u, 67108866u, 0u, 67110912u, 69206016u, 2048u, 2099202u, 69208066u, 67108866u},
                {541065216u, 536887312u, 0u, 4210704u, 536887296u, 0u, 541065232u, 536887296u, 4194320u, 4210688u, 4210688u, 16u, 541081616u, 4194320u, 16400u, 541065216u, 16384u, 4194304u, 536887312u, 536870912u, 536870928u, 16400u, 4210704u, 541065232u, 541081600u, 536870928u, 16u, 541081600u, 4194304u, 541081616u, 536870912u, 16384u, 536887312u, 16384u, 4194320u, 541065216u, 16u, 536887312u, 536887296u, 0u, 536870912u, 4194320u, 541081616u, 536887296u, 4210688u, 536870912u, 0u, 4210704u, 541081600u, 16u, 16384u, 541081616u, 4194304u, 541065232u, 536870928u, 4210688u, 16400u, 541081600u, 541065216u, 16400u, 541065232u, 4194304u, 4210704u, 536870928u},
                {1074266368u, 1107820544u, 1107820544u, 33554432u, 34078976u, 1107296512u, 1073742080u, 1074266112u, 0u, 524544u, 524544u, 1107820800u, 1107296256u, 0u, 33554688u, 1073742080u, 1073741824u, 524288u, 256u, 1074266368u, 33554432u, 256u, 1074266112u, 34078720u, 1107296512u, 1073741824u, 34078720u, 33554688u, 524288u, 34078976u, 1107820800u, 1107296256u, 33554688u, 1073742080u, 524544u, 1107820800u, 1107296256u, 0u, 0u, 524544u, 34078720u, 33554688u, 1107296512u, 1073741824u, 1074266368u, 1107820544u, 1107820544u, 33554432u, 1107820800u, 1107296256u, 1073741824u, 524288u, 1073742080u, 1074266112u, 34078976u, 1107296512u, 1074266112u, 34078720u, 256u, 1074266368u, 33554432u, 256u, 524288u, 34078976u},
                {8388608u, 8396928u, 8320u, 8388737u, 8192u, 8388608u, 1u, 8320u, 8396801u, 8192u, 8388736u, 8396801u, 8388737u, 8321u, 8396800u, 1u, 128u, 8193u, 8193u, 0u, 8388609u, 8396929u, 8396929u, 8388736u, 8321u, 8388609u, 0u, 129u, 8396928u, 128u, 129u, 8396800u, 8192u, 8388737u, 8388608u, 128u, 1u, 8320u, 8388737u, 8396801u, 8388736u, 1u, 8321u, 8396928u, 8396801u, 8388608u, 128u, 8321u, 8396929u, 8396800u, 129u, 8396929u, 8320u, 0u, 8193u, 129u, 8396800u, 8388736u, 8388609u, 8192u, 0u, 8193u, 8396928u, 8388609u},
                {131584u, 520u, 134217728u, 134349320u, 520u, 131072u, 134349320u, 8u, 134218240u, 134348808u, 8u, 131584u, 131080u, 134218240u, 512u, 134348800u, 0u, 131080u, 134349312u, 134217728u, 134217736u, 134349312u, 131072u, 131592u, 131592u, 0u, 134348808u, 134218248u, 134348800u, 134217736u, 134218248u, 512u, 134218240u, 131072u, 131592u, 134217736u, 134349320u, 8u, 134348800u, 131584u, 8u, 134218240u, 512u, 134348800u, 131584u, 134349320u, 134217736u, 520u, 134348808u, 134218248u, 0u, 131592u, 131072u, 134217728u, 520u, 134348808u, 134217728u, 131080u, 134349312u, 0u, 134218248u, 512u, 131080u, 134349312u},
                {32u, 1081376u, 2148564992u, 0u, 2147483648u, 2148564992u, 2147483680u, 2148565024u, 2148565024u, 32u, 0u, 1081344u, 0u, 1081344u, 1081376u, 2147483648u, 2148564992u, 2147483680u, 32u, 2148564992u, 1081344u, 1081376u, 2148565024u, 32u, 1081376u, 2147483648u, 2147483648u, 2148565024u, 2147483680u, 0u, 1081344u, 2147483680u, 1081344u, 2147483680u, 32u, 2148564992u, 2148564992u, 1081376u, 1081376u, 0u, 32u, 1081344u, 2148564992u, 32u, 2148565024u, 2147483648u, 2147483680u, 2148565024u, 2147483648u, 1081344u, 2148565024u, 1081376u, 2147483680u, 0u, 0u, 2148565024u, 0u, 2147483680u, 1081376u, 2147483648u, 1081344u, 2148564992u, 2147483648u, 32u},
                {16842756u, 4u, 1024u, 16843780u, 16777216u, 16842756u, 65536u, 16777216u, 66560u, 16778240u, 16843780u, 1028u, 16778244u, 66564u, 4u, 65536u, 16778240u, 16842752u, 16777220u, 65540u, 1028u, 66560u, 16843776u, 16778244u, 65540u, 0u, 0u, 16843776u, 16842752u, 16777220u, 66564u, 1024u, 66564u, 1024u, 16778244u, 4u, 65536u, 16843776u, 4u, 66564u, 16777220u, 65536u, 16842752u, 16778240u, 16843776u, 16777216u, 1024u, 16842756u, 0u, 16843780u, 66560u, 16842752u, 16778240u, 16777220u, 16842756u, 0u, 16843780u, 1028u, 1028u, 65540u, 65540u, 66560u, 16777216u, 16778244u}
            };

        #endregion

    }
}
