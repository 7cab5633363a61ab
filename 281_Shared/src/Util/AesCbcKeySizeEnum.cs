/*
 * AES-CBC key sizes; each value equals the key length in bits.
 */
using System;

namespace Shared.Util
{
    [Flags]
    public enum AesCbcKeySizeEnum
    {
        KeySize128 = 128,
        KeySize256 = 256
    }
}
