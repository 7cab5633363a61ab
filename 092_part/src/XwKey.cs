/*
 * Packs an 11-character key, a 10-bit company type and a 4-bit checksum into 10 bytes written as
 * 20 hex digits, and unpacks and checks that form. EncryptCdKey puts the low company byte in byte
 * 0, six bits per key character in bytes 1 to 9, the two high company bits in bits 4 and 5 of byte
 * 9 and the checksum in its low nibble. DecryptCdKey reads the same layout back in the same bit
 * order.
 */
using System.Text;

public class XwKey
{
    private const int MAX_ENCRYPTED_VALUES = 50;
    private const byte START_CD_KEY_BIT = 32;
    private const int CD_KEY_SIZE = 11;
    private const byte ASCII_A = 65;
    private const byte ASCII_0 = 48;
    private const byte ASCII_9 = 57;


    /// <summary>
    /// Digits map to 0 to 9 and 'A' onward to 10 upward; other characters wrap through the byte
    /// cast, so 'a' gives 42, which the decoder rejects as not below 16.
    /// </summary>
    private static byte ConvertCharToByte(char value)
    {
        if (value <= '9')
            return ((byte)(value - ASCII_0));

        return ((byte)(value - ASCII_A + 10));
    }

    /// <summary>
    /// Inverse of ConvertCharToByte for 0 to 9 and 10 upward, so 15 gives 'F'.
    /// </summary>
    private static char ConvertByteToChar(byte value)
    {
        if (value <= 9)
            value += ASCII_0;
        else
            value += ASCII_A - 10;

        return ((char)value);
    }

    public static bool EncryptCdKey(string cdKey, out string encryptedKey, ushort companyType)
    {
        long i;
        byte[] value = new byte[MAX_ENCRYPTED_VALUES];

        if (cdKey.Length != CD_KEY_SIZE || companyType > 999)
        {
            encryptedKey = null;
            return false;
        }

        // Type 11 is stored as 1023, which DecryptCdKey maps back to 11.
        if (companyType == CD_KEY_SIZE)
            companyType = 0x3FF;

        value[0] = ((byte)(companyType & 255));

        byte bbit;
        int byteIndex = 0;
        byte valCd = 0;

        // Each character gives its low six bits, high bit first, into bytes 1 to 9 from bit 128
        // down; 11 × 6 = 66 bits, so byte 9 holds only two. For example 'A' gives 10, written as
        // 001010; higher bits of a character are dropped.
        for (int pos = 0; pos < CD_KEY_SIZE; ++pos)
        {
            char ch = cdKey[pos];
            if (ch < '0')
            {
                encryptedKey = null;
                return false;
            }

            bbit = ConvertCharToByte(ch);

            for (i = START_CD_KEY_BIT; i >= 1; i >>= 1)
            {
                if (valCd == 0)
                {
                    valCd = 128;
                    value[++byteIndex] = 0;
                }

                if ((i & bbit) != 0)
                    value[byteIndex] += valCd;

                valCd >>= 1;
            }
        }

        // The two high company bits land at 16 and 32 of byte 9, just below its two key bits.
        byte valCompanyType = (byte)((companyType >> 8) & 255);
        valCompanyType <<= 4;
        value[byteIndex] += valCompanyType;
        // After the 66th bit valCd is 32, so this gives 8 and the checksum joins byte 9's low
        // nibble, making 10 bytes.
        valCd >>= 2;
        bbit = 0;

        // The checksum is the low four bits of the sum of bytes 0 to 8.
        for (int index = 0; index < byteIndex; ++index)
            bbit += value[index];

        bbit &= (0x0F);

        if (valCd >= 8)
            value[byteIndex] += bbit;
        else
            value[++byteIndex] = bbit;

        encryptedKey = "";

        for (int index = 0; index <= byteIndex; ++index)
        {
            byte byteH = (byte)((value[index] & 0xF0) >> 4);
            encryptedKey += ConvertByteToChar(byteH);
            byte byteL = (byte)(value[index] & 0x0F);
            encryptedKey += ConvertByteToChar(byteL);
        }

        return true;
    }

    public static bool DecryptCdKey(out string cdKey, string encryptedKey, out short companyType)
    {
        byte[] value = new byte[MAX_ENCRYPTED_VALUES];
        int byteIndex = 0;

        cdKey = "";
        companyType = 0;

        if (encryptedKey.Length != 20)
            return false;

        for (int index = 0; index < encryptedKey.Length; index += 2)
        {
            byte byteH = ConvertCharToByte(encryptedKey[index]);
            byte byteL = ConvertCharToByte(encryptedKey[index + 1]);

            if (byteH < 0 || byteH >= 16 || byteL < 0 || byteL >= 16)
                return false;

            value[byteIndex++] = (byte)((byteH << 4) + byteL);
        }

        if (byteIndex != 10)
            return false;

        // Summing all ten bytes with byte 9's low nibble cleared matches the encoder's nine-byte
        // sum mod 16, since the cleared byte adds a multiple of 16.
        int encrVerifCheckSum = (value[byteIndex - 1] & 15);
        value[byteIndex - 1] = (byte)(value[byteIndex - 1] & 240);
        int realVerifCheckSum = 0;

        for (int index = 0; index < byteIndex; ++index)
            realVerifCheckSum += value[index];

        if (encrVerifCheckSum != (realVerifCheckSum & 15))
            return false;

        companyType = (byte)value[0];

        byte valCd = 0;
        byte bbit = 0;
        int valContent = 0;
        int pos = -1;      	// cd_key valid position

        // Walks bytes 1 to 9 from bit 128 down, appending a '0' per character and ORing each set
        // bit in at weights 32 to 1; it stops once the 11th character is done.
        while (cdKey.Length <= 11)
        {
            if (bbit == 0)
            {
                ++valContent;

                if (valContent > byteIndex)
                    break;

                bbit = 128;
            }

            if (valCd == 0)
            {
                pos++;

                if (pos >= CD_KEY_SIZE)
                    break;

                valCd = START_CD_KEY_BIT;
                cdKey += '0';
            }

            if ((value[valContent] & bbit) != 0)
            {
                StringBuilder sb = new StringBuilder(cdKey);
                char ch = cdKey[pos];
                byte byteVal = ConvertCharToByte(ch);
                byte cvalCd = (byte)(byteVal | valCd);
                sb[pos] = ConvertByteToChar(cvalCd);
                cdKey = sb.ToString();
            }

            bbit >>= 1;
            valCd >>= 1;
        }

        // Bits 4 and 5 of byte 9, shifted by four more, restore company bits 8 and 9.
        companyType += (short)((value[byteIndex - 1] & 0x3F) << 4);
        // Undoes the encoder's mapping of 11 to 1023; a stored 11 reads as 0.
        if (companyType == CD_KEY_SIZE)
            companyType = 0;
        else if (companyType == 1023)
            companyType = CD_KEY_SIZE;
        else if (companyType > 999)
            return false;

        return true;
    }
}
