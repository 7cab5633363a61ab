/*
 * Encrypts or decrypts zip entry data with a password-driven byte stream cipher whose three
 * running keys change after every byte. One constructor reads and checks a 12-byte header from a
 * stream, and the other builds a new encrypted header for the caller to write. The key state left
 * after either header step carries on into later Crypt or Decrypt calls. Those calls must
 * therefore follow the header and cover the data in stream order.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace FenraTor
{
	internal class ZCrypt
	{
		private const ushort HeaderLength = 12;

		public ZCrypt(Stream stream, string password, long userSeed)
		{
			this.m_zcrypt.Password = password;
			this.m_zcrypt.UserSeed = userSeed;
			this.m_zcrypt.Header = new byte[ZCrypt.HeaderLength];
			// Reading the header leaves the keys positioned for the data that follows it in the
			// same stream.
			this.ReadHeader(stream);
		}

		public ZCrypt( string password, long userSeed, out byte[] header )
		{
			this.m_zcrypt.Password = password;
			this.m_zcrypt.UserSeed = userSeed;
			this.m_zcrypt.Header = new byte[ZCrypt.HeaderLength];
			this.WriteHeader();

			// The caller receives the same array that was just encrypted in place.
			header = this.m_zcrypt.Header;
		}

		public void Crypt(byte[] buffer, int offset, int count)
		{
			int index;

			// Keys advance on the plaintext byte before it is overwritten, so encryption and
			// decryption stay in step.
			for (index = offset; index < count + offset; index++)
			{
				byte bb = this.DecryptByte();
				this.UpdateKeys(buffer[index]);
				buffer[index] = (byte)(bb ^ buffer[index]);
			}
		}

		public void Decrypt(byte[] buffer, int offset, int count)
		{
			int index;

			for (index = offset; index < count + offset; index++)
			{
				buffer[index] = (byte)((int)buffer[index] ^ (int)this.DecryptByte());
				// The key update uses the byte after XOR, which is the plaintext, mirroring Crypt.
				this.UpdateKeys(buffer[index]);
			}
		}

		private void ReadHeader(Stream stream)
		{
			int total = 0;
			while (total < ZCrypt.HeaderLength)
			{
				int read = stream.Read(this.m_zcrypt.Header, total, ZCrypt.HeaderLength - total);
				// If the stream ends early, the unread header bytes remain zero and decryption
				// still runs over all 12.
				if (read <= 0)
				{
					break;
				}
				total += read;
			}

			this.InitializeKeys();
			this.Decrypt(this.m_zcrypt.Header, 0, ZCrypt.HeaderLength);

			// Only the last header byte is verified, so a wrong password can still pass when that
			// one byte happens to match.
			byte checkByte = (byte)((this.m_zcrypt.UserSeed >> 8) & 0xFF);
			byte b = this.m_zcrypt.Header[11];

			if( b != checkByte )
			{
				throw new InvalidDecryptionPasswordException();
			}
		}

		private void WriteHeader()
		{
			this.RandomizeHeader();

			// Must be done after RandomizeHeader().
			this.InitializeKeys();

			// This must come after InitializeKeys, so the header is encrypted from the
			// password-derived key state.
			this.Crypt( this.m_zcrypt.Header, 0, ZCrypt.HeaderLength );
		}

		private byte DecryptByte()
		{
			// Only the low 16 bits survive the cast. For example, a low half of 0 gives temp 2,
			// then 2*3=6, and 6>>8 yields 0.
			ushort temp = (ushort)( this.m_zcrypt.Keys[2] | 2 );

			temp = (ushort)(unchecked ((ushort)(temp * (temp ^ 1))) >> 8 & 0xFF);

			return (byte)( temp );
		}

		private void RandomizeHeader()
		{
			byte[] randomBytes = new byte[10];

			using( RandomNumberGenerator generator = RandomNumberGenerator.Create() )
			{
				generator.GetBytes( randomBytes );
			}

			Array.Copy( randomBytes, this.m_zcrypt.Header, 10 );

			// This part must always be the same since it is used to verify
			// that the decryption key is valid or not. It must not be random.
			this.m_zcrypt.Header[10] = (byte)(this.m_zcrypt.UserSeed & 0xFF);
			// For example, a UserSeed of 0x1A2B stores 0x2B at index 10 and 0x1A at index 11.
			this.m_zcrypt.Header[11] = (byte)((this.m_zcrypt.UserSeed >> 8) & 0xFF);
		}

		private void InitializeKeys()
		{
			// ASCII encoding turns any non-ASCII password character into '?' before it feeds the
			// keys.
			byte[] passwordBytes = Encoding.ASCII.GetBytes(this.m_zcrypt.Password);

			this.m_zcrypt.Keys = new uint[3];
			this.m_zcrypt.Keys[0] = 0x12345678;
			this.m_zcrypt.Keys[1] = 0x23456789;
			this.m_zcrypt.Keys[2] = 0x34567890;

			if( ZCrypt.m_zcryptFast[this.m_zcrypt.Keys[1] % 16] == 0 )
			{
				throw new FenraTor.ZipException("Cannot initialize random encryption header");
			}

			int index;

			for( index = 0; index < passwordBytes.Length; index++ )
			{
				this.UpdateKeys( passwordBytes[index] );
			}
		}

		private void UpdateKeys(byte b)
		{
			this.m_zcrypt.Keys[0] = Xceed.Utils.Streams.ChecksumStream.UniqueCrc32(this.m_zcrypt.Keys[0], b);
			// Only the low byte of Keys[0] is mixed in, and only the top byte of Keys[1] then
			// reaches Keys[2].
			this.m_zcrypt.Keys[1] = this.m_zcrypt.Keys[1] + (this.m_zcrypt.Keys[0] & 0xFF);
			this.m_zcrypt.Keys[1] = this.m_zcrypt.Keys[1] * 0x08088405 + 1;
			this.m_zcrypt.Keys[2] = Xceed.Utils.Streams.ChecksumStream.UniqueCrc32(this.m_zcrypt.Keys[2], this.m_zcrypt.Keys[1] >> 24);
		}

		private static byte[] m_zcryptFast = {
													201, 247,  24, 143, 138,  30,  93,  42, 
													246,  12, 105,  25,  62,  11,  47, 219, 
													218, 143,  42, 248, 141,  29, 106,  41, 
													225,  11,  96,  32,  71,  78,  42, 231, 
													230, 250,  95, 230, 188,  27,  92,  44, 
													224,  12, 105,  35,  62,  53,  43, 159, 
													237, 204,  45, 251, 255,  30,  93,  94, 
													235,  55,  92,  94, 118,  11,  25, 216, 
													217, 143,  21, 244, 143, 111, 101,  29, 
													224,   8, 110,  46, 125,  11,  25, 161, 
													157, 212,  43, 143, 132,  26,  27, 123, 
													238,  63, 112,  44,  69,  55,  38, 235, 
													157, 183,  26, 180, 255,  93,  43, 110, 
													172,  79,  36,  94, 118,  11,  25, 216, 
													217, 143,  10, 254, 185,  27, 114,  29, 
													237,   8,  27,   5,  64,  11,  96
												};

		private struct zcryptStructure
		{
			public uint[] Keys;
			public byte[] Header;
			public string Password;
			public long UserSeed;
		}
		private zcryptStructure m_zcrypt;
	}
}
