/*
 * Encrypts and decrypts whole streams with Rijndael in CFB mode, using a key recovered on each
 * call from the embedded key field. Start writes a four-byte header whose last byte is the
 * zero-pad count, encrypts the input in 1024-byte chunks padded to a multiple of 16, then appends
 * four marker bytes. End reads that header, decrypts the rest, and trims the pad and marker bytes
 * from the output. Both first require a timestamp from the past day.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System;

namespace Core.Trail
{
public class Trailer
{
    /// <summary>
    /// Base64 text in the header-and-trim layout that DecryptKey reads; it is decoded again on
    /// every GetKey call.
    /// </summary>
    string key = "ENCRYPTED_KEY_PLACEHOLDER";



        private byte[] GetIv()
    {
        byte[] d2 = new byte[16];
        return d2;
    }
    private byte[] GetKey()
    {
        
        string s = DecryptKey(System.Convert.FromBase64String(key));
        // Requires at least 32 characters, otherwise Substring throws; reorders them as characters
        // 16–31, then 0–7, then 8–15.
        string s2 = s.Substring(16, 16) +
                    s.Substring(0, 8) +
                    s.Substring(8, 8);
        byte[] d = Encoding.ASCII.GetBytes(s2);
        return d;
    }
    private string DecryptKey(byte[] bytes)
    {
        MemoryStream memoryStream = new MemoryStream(bytes);
        byte[] d = new byte[1024];
        memoryStream.Read(d, 0, 4);
        // The fourth header byte holds the pad count, as Start writes it.
        int fil = d[3];

        int n = memoryStream.Read(d, 0, 1024);
        memoryStream.Close();

        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.BlockSize = 128;
        rijndael.KeySize = 128;
        rijndael.Mode = CipherMode.CFB;
        rijndael.Padding = PaddingMode.None;
        SymmetricAlgorithm cryptoTransform = rijndael;
        byte[] byteKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        byte[] byteIV = new byte[16];
        cryptoTransform.CreateDecryptor(byteKey, byteIV).TransformBlock(d, 0, rijndael.BlockSize, d, 0);

        MemoryStream memoryStream2 = new MemoryStream();

        memoryStream2.Write(d, 0, n);
        // Drops the pad bytes and four trailing bytes, the same trim End applies.
        memoryStream2.SetLength(memoryStream2.Length - fil - 4L);
        memoryStream2.Close();
        byte[] array = memoryStream2.ToArray();
        return Encoding.ASCII.GetString(array);
    }
    public void End(decimal past, Stream trailing, Stream start)
    {
        if (!IsPastValid(past))
        {
            throw new Exception("Past is not Valid");
        }
        byte[] d = new byte[1024];
        trailing.Read(d, 0, 4);
        int fil = d[3];

        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.BlockSize = 128;
        rijndael.KeySize = 128;
        rijndael.Mode = CipherMode.CFB;
        rijndael.Padding = PaddingMode.None;
        ICryptoTransform cryptoTransform = rijndael.CreateDecryptor(GetKey(), GetIv());
        int n;
        while ((n = trailing.Read(d, 0, 1024)) > 0)
        {
            
            for (int l = 0; l < n; l += 128)
            {
                cryptoTransform.TransformBlock(d, l, rijndael.BlockSize, d, l);
            }
            start.Write(d, 0, n);
        }
        // Removes the pad bytes plus the four marker bytes Start appended, so start must support
        // SetLength; a 20-byte input loses 12 + 4 bytes here.
        start.SetLength(start.Length - fil - 4L);

    }
    public void Start(decimal past, Stream trailing, Stream start)
    {
        if (!IsPastValid(past))
        {
            throw new Exception("Past is not Valid");
        }
        
        // Bytes needed to reach a multiple of 16, with the outer modulo keeping it non-negative:
        // length 20 gives 12, length 32 gives 0.
        byte fil = (byte)(((16 - trailing.Length) % 16 + 16) % 16);
        start.WriteByte(4);
        start.WriteByte(4);
        start.WriteByte(10);
        start.WriteByte(fil);

        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.BlockSize = 128;
        rijndael.KeySize = 128;
        rijndael.Mode = CipherMode.CFB;
        ICryptoTransform cryptoTransform = rijndael.CreateEncryptor(GetKey(), GetIv());

        byte[] array = new byte[1024];
        bool flag = false;
        while (!flag)
        {
            int n = trailing.Read(array, 0, 1024);
            // A short read marks the end of input, and only then are pad zeros added.
            if (n < 1024)
            {
                for (int i = 0; i < fil; i++)
                {
                    array[n++] = 0;
                }
                flag = true;
            }
            for (int l = 0; l < n; l += 128)
            {
                cryptoTransform.TransformBlock(array, l, rijndael.BlockSize, array, l);
            }
            start.Write(array, 0, n);
        }
        // End removes these four marker bytes by length without checking their values.
        start.WriteByte(255);
        start.WriteByte(254);
        start.WriteByte(255);
        start.WriteByte(254);
    }
    private bool IsPastValid(decimal past)
    {
        DateTime now = DateTime.Now;
        DateTime d2 = new DateTime((long) past);
        TimeSpan d = new TimeSpan(now.Ticks - d2.Ticks);
        // Valid only when past is from zero up to just under one day ago; a future time gives
        // negative days and fails.
        return d.TotalDays >= 0 && d.TotalDays < 1;
    }
}
}
