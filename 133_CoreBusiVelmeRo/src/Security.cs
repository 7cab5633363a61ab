/*
 * Turns license data into short alphanumeric codes and back, binding each code to a 24-bit key
 * held in _key. For install codes, a 20-character key code becomes offsets from its average
 * character. Each offset gets a variable-length prefix encoding, the full key is interleaved into
 * the bits, and the result is written five bits per character. Activation codes carry the full key
 * plus eight of its bits, while product and selection codes carry only those eight bits, checked
 * by ComparePartialKey. The decrypt checks for these three fail while _key is 0, so Decrypt or
 * Encrypt must set it first.
 */
using System;
using System.Security.Cryptography;
using System.Text;

using Core.Sys;
using Core.Data;
using Core.Data.Res;

namespace Core.Busi.VelmeRo
{
	public class Security
	{
		/// <summary>
		/// Bit counts of the partial key used in activation, product and selection codes and of the
		/// full key used in install codes; PrefixLen is the longest prefix row Decode compares.
		/// </summary>
		const int PartialKeyBits = 8;
		const int FullKeyBits = 24;
		const int PrefixLen = 6;

		/// <summary>
		/// Bit budget for the four product fields; EncryptProductData adds PartialKeyBits to size
		/// its buffer, and ConvertToProductString packs that 84-bit buffer.
		/// </summary>
		const int MaxProductBits = 76; //81-84
		const int MaxSelectionBits = 38; //40-46
		/// <summary>
		/// Days value that EncodeDate writes as a bare 00 pair and DecodeDate returns for index 0;
		/// it shares its value with MaxSuiteID, the largest ID EncodeID writes.
		/// </summary>
		public const int NoExpirationDate = MaxSuiteID;
		public const int MaxSuiteID = 46655;

		const int MaxActivationBits = 30;

		const int maxPrefix = 16;
		/// <summary>
		/// Prefix rows padded with -1. Encode writes row index, a 00 pair and index data bits, and
		/// Decode finds the row by matching the bits read before the 00 pair, so row number and
		/// data width stay tied.
		/// </summary>
		static readonly sbyte[,] _prefix = new sbyte[maxPrefix, PrefixLen]
		{
			{ -1, -1, -1, -1, -1, -1 },
			{  1, -1, -1, -1, -1, -1 },
			{  0,  1, -1, -1, -1, -1 },
			{  1,  1, -1, -1, -1, -1 },
			{  0,  1,  1, -1, -1, -1 },
			{  1,  0,  1, -1, -1, -1 },
			{  1,  1,  1, -1, -1, -1 },
			{  0,  1,  0,  1, -1, -1 },
			{  0,  1,  1,  1, -1, -1 },
			{  1,  0,  1,  1, -1, -1 },
			{  1,  1,  0,  1, -1, -1 },
			{  1,  1,  1,  1, -1, -1 },
			{  0,  1,  0,  1,  1, -1 },
			{  0,  1,  1,  0,  1, -1 },
			{  0,  1,  1,  1,  1, -1 },
			{  1,  0,  1,  0,  1, -1 },
		};

		/// <summary>
		/// Bit positions of _key carried by the partial key, most significant first; they are
		/// exactly the bits set in RandomMask and the positions BuildKey fills from its random
		/// byte.
		/// </summary>
		private static readonly int[] _keyMask = new int[] {
			1 << 23, 1 << 22, 1 << 16, 1 << 15, 1 << 7, 1 << 6, 1 << 1, 1 << 0 
		}; 

		/// <summary>
		/// ComparePartialKey masks _key with this, so only the eight _keyMask bits take part in the
		/// match.
		/// </summary>
		const int RandomMask = 0xC180C3;

		/// <summary>
		/// Base-36 alphabet where each digit's value is its index; the five-bit conversions use
		/// only the first 32 entries.
		/// </summary>
		const string _digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		static readonly RandomNumberGenerator _random = RandomNumberGenerator.Create ();

		/// <summary>
		/// Key shared by every instance method; 0 means none yet, and Decrypt, Encrypt and ResetKey
		/// are the only writers.
		/// </summary>
		int _key = 0;

		/// <summary>
		/// Places one key bit, most significant first, after each of the first 24 data bits, then
		/// appends the remaining data, growing nbits by 24. With fewer than 24 data bits the
		/// leftover key bits run on unpaired, and bits must have room for nbits + 24 entries.
		/// </summary>
		void
		EmbedFullKey (
			byte[] bits, 
			ref int nbits
			)
		{
			int n = Math.Max (nbits, FullKeyBits);
			byte[] sav = new byte[n];
			Array.Copy (bits, 0, sav, 0, nbits);

			int p = 0, k = 0;
			// 65536*128 is 1 << 23, the top bit of the 24-bit key.
			for ( int mask = 65536*128; mask != 0; mask >>= 1) {
				if (k < nbits)
					bits[p++] = sav[k++];
				bits[p++] = (byte)  ((_key & mask) == 0 ? 0 : 1);
			}

			for ( k = FullKeyBits; k < nbits; k++ )
				bits[p++] = sav[k];

			nbits += FullKeyBits;

		}

		/// <summary>
		/// Puts the _key bit named by each _keyMask entry after each of the first eight data bits,
		/// so slots 1, 3 … 15 hold key bits, then appends the rest, growing nbits by 8; data
		/// shorter than eight bits is padded with zeros from sav.
		/// </summary>
		void
		EmbedPartialKey (
			byte[] bits,
			ref int nbits
			)
		{
			byte[] sav = new byte[Math.Max (nbits, PartialKeyBits)];
			Array.Copy (bits, sav, nbits);

			int p = 0;
			for ( int i=0; i < 8; i++ ){
				bits[p++] = sav[i];
				bits[p++] = (byte) ((_key & _keyMask[i]) == 0 ? 0 : 1);
			}

			for ( int i=8; i < nbits; i++ )
				bits[p++] = sav[i];

			nbits += 8;
		}

		/// <summary>
		/// Reverses EmbedFullKey: rebuilds the key from the interleaved slots while moving data
		/// bits back to the front, then shrinks nbits by 24.
		/// </summary>
		static int
		ExtractFullKey (
			byte[] bits,
			ref int nbits
			)
		{
			byte[] sav = new byte[nbits];
			Array.Copy (bits, sav, nbits);

			int key = 0, p = 0;
			int ndata = nbits - FullKeyBits;
			for ( int i=0; i < FullKeyBits; i++ )
			{
				if (i < ndata)
					bits[i] = sav[p++];
				key <<= 1;
				key |= bits[p++];
			}

			nbits -= FullKeyBits;

			for ( int i = FullKeyBits; i < nbits; i++ )
				bits[i] = sav[p++];

			// The freed tail is set to 1 so DecodeBits, which stops on four consecutive 1 bits,
			// finds an end marker after the remaining bits.
			for ( int i=0; i < FullKeyBits; i++ )
				bits[nbits + i] = 1;

			return key;
		}

		/// <summary>
		/// Reverses EmbedPartialKey: sets each _keyMask bit whose odd slot 1..15 is nonzero, moves
		/// the even slots to the front, shifts the rest down by eight and shrinks nbits by 8; the
		/// last eight slots keep their old values.
		/// </summary>
		static int
		ExtractPartialKey (
			byte[] bits,
			ref int nbits
			)
		{
			int key = 0;
			for ( int i=0; i < 8; i++ )
			{
				if (bits[i * 2 + 1] != 0)
					key |= _keyMask[i];
			}

			byte[] sav = new byte[nbits];
			Array.Copy (bits, sav, nbits);

			for ( int i=0; i < 8; i++ )
				bits[i] = sav[i * 2];

			nbits -= 8;

			for ( int i=8; i < nbits; i++ )
				bits[i] = sav[i + 8];

			return key;
		}
		
		internal int Key	{ get {return _key;} }

		/**
		 * Methods to decrypt data using the specified key
		 */

		internal bool
		Decrypt (
			string encrypted,
			out string plain
			)
		{
			// The first install code seen fixes _key, and later codes succeed only if they carry
			// the same key; the text is cut to 20 characters, the length Encrypt requires.
			int orgKey;

			if (DecryptInstallCode(encrypted, out plain, out orgKey))
			{
				if (plain.Length > 20)
					plain = plain.Substring (0, 20);

				/* First time we've seen the code */
				if (_key == 0)
					_key = orgKey;

				return orgKey == _key;
			}

			return false;
		}

		internal bool
		DecryptActivationCode (
			string	code
			)
		{
			// Succeeds only when a key is already set, the code decodes, and both its full key and
			// its partial key match _key.
			int orgKey, pkey;
			return DecryptActivationCode(code, out orgKey, out pkey) &&
				_key != 0 &&
				orgKey == _key &&
				ComparePartialKey (pkey);
		}


		public bool
		DecryptProductData (
			AllowedProfileVersionsDoc allowedDoc,
			string product,
			out int	suiteID,
			out int days,
			out LicenseCount assigned,
			out LicenseCount unassigned
			)
		{
			// Same as the integer overload, with the two counts wrapped in LicenseCount.
			int i, pkey;
			bool res = DecryptProductData (allowedDoc, product, out suiteID, out days, out i, out pkey);
			assigned = new LicenseCount( i );
			unassigned = new LicenseCount( pkey );
			return res;
		}

		
		internal bool DecryptProductData (
			AllowedProfileVersionsDoc allowedDoc,
			string product,
			out int	suiteID,
			out int days,
			out int assigned,
			out int unassigned
			)
		{
			assigned = unassigned = 0;
			suiteID = days = 0;

			// The first |-separated field is the encoded product data; each later field is a
			// version entry merged into allowedDoc under the decoded suite ID.
			string[] eis = product.Split (new char [] { '|' });
			if (eis.Length == 0)
				return false;

			int pkey2 = 0;
			XWDateTime expDate;
			ProfileVersionDoc profVer = null;

			for ( int i=0; i < eis.Length; i++ )
			{
				if (i == 0)
					DecryptProductData (eis[i], out suiteID, out days, out assigned, out unassigned, out pkey2);
				else
				{
					string ver = VelmeRoVersionToJalterelVersion (eis[i], out expDate);
					if (!string.IsNullOrEmpty (ver))
					{
						// Missing profile and version entries are created, so repeated decoding
						// updates rather than duplicates; an existing version's expiration is
						// overwritten, with MinValue when the entry had no date.
						if (!allowedDoc.ProfileVersions.Get (suiteID, out profVer))
						{
							profVer = new ProfileVersionDoc();
							profVer.ID = suiteID;
							allowedDoc.ProfileVersions.Add (profVer);
						}

						AllowedVersionDoc version;
						if (!profVer.AllowedVersions.Get (ver, out version))
						{
							version = new AllowedVersionDoc();
							version.ActualVersion = ver;
							profVer.AllowedVersions.Add (version);
						}

						version.ExpirationDate = expDate;
					}
				}
			}

			// allowedDoc has already been changed here, so a false return can still leave new
			// entries behind.
			return _key != 0 && ComparePartialKey (pkey2);
		}

		/// <summary>
		/// Returns empty for a part count other than two or three, or when VersionData has no
		/// mapping for the major part. A third part counts as a date only at exactly eight
		/// characters: year, month and day from characters 0–3, 4–5 and 6–7.
		/// </summary>
		private static string VelmeRoVersionToJalterelVersion (string version, out XWDateTime expirationDate)
		{
			expirationDate = XWDateTime.MinValue;
			string[] parts = version.Split (new char [] { ':' });
			if (parts.Length != 2 && parts.Length != 3)
				return "";

			int month, day, year;
			if (parts.Length == 3 && parts[2].Length == 8)
			{
				string expiration = parts[2];
				SysConvert.StringToInt (expiration.Substring (0, 4), out year);
				SysConvert.StringToInt (expiration.Substring (4, 2), out month);
				SysConvert.StringToInt (expiration.Substring (6, 2), out day);
				expirationDate = new XWDateTime (year, month, day);
			}

			string jalterelMajor = VersionData.XactNetToJalterelMajor (parts[0]);
			if (jalterelMajor == null)
				return "";

			return VersionData.FormatVersionActualValue (jalterelMajor, parts[1]);
		}

		/// <summary>
		/// Gives null when the stored version cannot be split, empty when the major part has no
		/// mapping, else major:minor; the beta flag is dropped.
		/// </summary>
		internal static string JalterelVersionToVelmeRoVersion (string version)
		{
			string major, minor;
			bool isBeta;
			if (!VersionData.SplitVersionStoredValue (version, out major, out minor, out isBeta))
				return null;

			major = VersionData.JalterelToXactNetMajor (major);
			if (major == null)
				return "";

			return major + ":" + minor;
		}

		/// <summary>
		/// Traced for a five-digit base-36 key: 8 base-32 characters give 40 bits, removing the
		/// partial key leaves 32, trimming to a multiple of 6 leaves 30, and those read back as 5
		/// base-36 digits.
		/// </summary>
		static bool
		DecryptActivationCode (
			string	actCode,
			out int fullKey,
			out int partialKey
			)
		{
			int nbits = 0;
			byte[]	bits = new byte [42];

			/* Decode the activation code using base 32 */
			ConvertFrom32 (actCode, bits, ref nbits);
			// ExtractPartialKey reads 16 interleaved slots, so shorter input is rejected.
			if (nbits < 17)
			{
				fullKey = partialKey = 0;
				return false;
			}

			/* Extract the partial key */
			partialKey = ExtractPartialKey (bits, ref nbits);

			// Clear out any byte alignment bits
			for ( ; nbits % 6 != 0; nbits-- )
				;

			/* Convert the activation code to base 36 */
			string	fullKeyStr = ConvertTo36 (bits, nbits);

			fullKey = Base36to10 (fullKeyStr);
			return true;
		}
			


		/// <summary>
		/// Reads five bits per character, pulls out the full key, then decodes the prefix-coded
		/// offsets back to characters. Codes of four characters or fewer are rejected, because
		/// 4*10+5 is under 48.
		/// </summary>
		static bool
		DecryptInstallCode (
			string instCode,
			out string keyCode,
			out int fullKey
			)
		{
			int nchars = instCode.Length;
			int maxbits = (nchars * 10) + 5;

			if (maxbits < FullKeyBits * 2)
			{
				keyCode = string.Empty;
				fullKey = 0;
				return false;
			}

			byte[]	bits = new byte [maxbits];
			int nbits = 0;

			/* Decode the installation code using it's prefix-base */
			ConvertStringToBits (instCode, nchars, bits, ref nbits);

			/* Extract the embedded key */
			fullKey = ExtractFullKey (bits, ref nbits);

			/* Decode the installation code using base 36 */
			sbyte[] bytes = DecodeBits (bits, ref nchars);
			// DecodeBits has replaced nchars with the number of entries it filled, including the
			// average in entry 0.
			keyCode = ConvertBytesToString (bytes, nchars);

			return true;
		}


		/// <summary>
		/// Unpacks 46 bits (38 data plus 8 partial-key slots), strips the partial key, then reads
		/// the ID and one count from position 0.
		/// </summary>
		static void
		DecryptSelectionData (
			string	selection,
			out int suiteID,
			out LicenseCount nUsers,
			out	int partialKey
			)
		{
			int		nbits = MaxSelectionBits + PartialKeyBits;
			byte[]	bits = new byte [nbits];

			ConvertFromSelectionString (selection, bits);

			partialKey = ExtractPartialKey (bits, ref nbits);

			int		pos = 0;
			suiteID = DecodeID (bits, ref pos);
			nUsers = new LicenseCount( DecodeCount (bits, ref pos) );
		}


		/// <summary>
		/// Same scheme over 84 bits; the spare slot takes the 21st bit that
		/// ConvertFromProductString writes for the second chunk.
		/// </summary>
		static void
		DecryptProductData (
			string encStr,
			out int suiteID,
			out int days,
			out int assigned,
			out int unassigned,
			out int partialKey
			)
		{
			int		nbits = MaxProductBits + PartialKeyBits;
			byte[]	bits = new byte [nbits + 1];

			ConvertFromProductString (encStr, bits);

			partialKey = ExtractPartialKey (bits, ref nbits);

			int		pos = 0;
			suiteID = DecodeID (bits, ref pos);
			days = DecodeDate (bits, ref pos);
			assigned = DecodeCount (bits, ref pos);
			unassigned = DecodeCount (bits, ref pos);
		}


		
		/// <summary>
		/// Returns false when no key is set or the partial key differs; the outputs are filled
		/// either way.
		/// </summary>
		internal bool
		DecryptSelectionData (
			string selection,
			out int suiteID,
			out LicenseCount nUsers
			)
		{
			int	partialKey;

			DecryptSelectionData (selection, out suiteID, out nUsers, out partialKey);
			return _key != 0 && ComparePartialKey (partialKey);
		}


		internal void ResetKey ()
		{
			_key = 0;
		}
	

		bool ComparePartialKey (int partialKey)
		{
			return partialKey == (_key & RandomMask);
		}

		/// <summary>
		/// Packs day into bits 17–21, year minus 1997 into bits 8–14 and month into bits 2–5. One
		/// random byte is scattered two bits at a time into bits 0–1, 6–7, 15–16 and 22–23, the
		/// positions the partial key carries.
		/// </summary>
		static int
		BuildKey ()
		{
			DateTime now = DateTime.Now;
			int year = now.Year - 1997;
			int month = now.Month;
			int day = now.Day;

			byte[] rnd = new byte[1];
			_random.GetBytes (rnd);
			int r = rnd[0];

			return ((r & 0xC0) << 16) | (day << 17) | ((r & 0x30) << 11) | (year << 8) |
				((r & 0x0C) << 4) | (month << 2) | (r & 0x03);
		}

		/// <summary>
		/// Digits come out least significant first and are reversed; zero or a negative value gives
		/// an empty string.
		/// </summary>
		static string
		Base10to36 (
			int n
			)
		{
			StringBuilder sb = new StringBuilder ();

			for ( ; n > 0; n /= 36 )
				sb.Append (_digits[n % 36]);

			char[] arr = sb.ToString ().ToCharArray ();
			Array.Reverse (arr, 0, arr.Length);
			return new string (arr);
		}

		/// <summary>
		/// Each character's index in _digits is one digit; a character outside the alphabet adds
		/// -1.
		/// </summary>
		static int
		Base36to10 (
			string str
			)
		{
			int n = 0;

			for ( int i=0; i < str.Length; i++ )
			{
				n *= 36;
				n += _digits.IndexOf (str[i]);
			}
			return n;
		}

		/**
		 * Methods to encrypt data using the current password
		 */

		internal string
		Encrypt (
			string text
			)
		{
			// A key is built on first use and kept for later codes.
			if (text.Length != 20)
				throw new ApplicationException (RS.XNET_BAD_CD_KEY(text));

			if (_key == 0)
				_key = BuildKey ();

			return EncryptInstallCode (text);
		}
		
		/// <summary>
		/// Writes the key as six-bit base-36 digits, interleaves the partial key, pads to a
		/// multiple of five and writes five bits per character. Five digits (30 bits) plus 8 key
		/// bits pad to 40, within the 42-slot buffer.
		/// </summary>
		internal string EncryptActivationCode ()
		{
			string fullKeyStr = Base10to36 (_key);
			byte[]	bits = new byte [42];
			int nbits = 0;
			ConvertFrom36 (fullKeyStr, bits, ref nbits);
			EmbedPartialKey (bits, ref nbits);

			// Byte align the bits before converting to base 32 
			while (nbits % 5 != 0) 
				bits[nbits++] = 0;

			string actCode = ConvertTo32 (bits, nbits);
			return actCode;
		}
	
		
		
		/// <summary>
		/// Fields go back to back in ID, days, assigned, unassigned order, the order
		/// DecryptProductData reads; pos then serves as the bit count for EmbedPartialKey. A value
		/// an encoder refuses writes no bits and moves every later field, so values must be in
		/// range.
		/// </summary>
		internal string EncryptProductData (
			int suiteID,
			int days,
			int assigned,
			int unassigned
			)
		{
			byte[] bits = new byte[ MaxProductBits + /*extra bits*/ 8 ];
			int pos = 0;

			EncodeID (bits, ref pos, suiteID);
			EncodeDate (bits, ref pos, days);
			EncodeCount (bits, ref pos, assigned);
			EncodeCount (bits, ref pos, unassigned);
			EmbedPartialKey (bits, ref pos);
				
			return ConvertToProductString (bits);
		}


		/// <summary>
		/// Same layout with only the ID and one count: 38 data bits plus 8 key bits.
		/// </summary>
		public string EncryptSelectionData (
			int suiteID,
			LicenseCount licenses
			)
		{
			byte[] bits = new byte[ MaxSelectionBits + /*extra bits*/ 8 ];
			int pos = 0;

			EncodeID (bits, ref pos, suiteID);
			EncodeCount (bits, ref pos, licenses.Value);
			EmbedPartialKey (bits, ref pos);

			return ConvertToSelectionString (bits);
		}

		/**
		 * Encoding/Decoding functions
		 */

		string EncryptInstallCode (
			string keyCode
			)
		{
			sbyte[] bytes = ConvertStringToBytes (keyCode);
			int nbytes = bytes.Length;

            // Room for six bits of average, up to ten bits per character and 24 key bits: 230 for
            // 20 characters.
            int maxbits = Math.Max(FullKeyBits, PrefixLen + ((nbytes - 1) * 10)) + FullKeyBits;
			byte[] bits = new byte [maxbits];
			int nbits = 0;

			/* Encode the 20-bytes of data to prefix bits */
			EncodeBytes (bytes, nbytes, bits, ref nbits);

			/* embedd the keys in to the encoded string */			
			EmbedFullKey (bits, ref nbits);

			/* Convert the prefix-base data into ascii characters */
			string instCode = ConvertBitsToString (bits, nbits);

			return instCode;
		}


        /// <summary>
        /// Pads with zero bits to a multiple of five, then maps each five-bit group, most
        /// significant first, to a digit; for example 10100 is 20, written as K.
        /// </summary>
        static string
		ConvertBitsToString (
			byte[]	bits,
			int nbits
			)
		{
			for ( ; nbits % 5 != 0; nbits++ )
				bits[nbits] = 0;

			StringBuilder sb = new StringBuilder ();
			for ( int i=0; i < nbits; i += 5 )
			{
				int b = 0;
				for ( int j=0; j < 5; j++ ){
					b *= 2;
					b += bits[i + j];
				}

				sb.Append (_digits[b]);
  			}
			return sb.ToString ();
		}


		/// <summary>
		/// Entry 0 is the average from ConvertStringToBytes; each later entry plus that average is
		/// a _digits index.
		/// </summary>
		static string
		ConvertBytesToString (
			sbyte[]	bytes,
			int nbytes
			)
		{
			string	outStr = string.Empty;
			int		i = bytes[0];


			for ( int j=1; j < nbytes; j++ ){
				char c = _digits[bytes[j] + i];
				outStr += c;
			}
			return outStr;
		}



		/// <summary>
		/// Appends five bits per character, most significant first, at nbits.
		/// </summary>
		static void
		ConvertFrom32 (
			string	str,
			byte[]	bits,
			ref int nbits
			)
		{
			for ( int i=0; i < str.Length; i++ )
			{
				byte b = (byte)_digits.IndexOf (str[i]);

				for ( int j=16; j != 0; j >>= 1 )
					bits[nbits++] = (byte) ((b & j) == 0 ?  0 : 1);
			}
		}

		/// <summary>
		/// Appends six bits per character, most significant first, at nbits.
		/// </summary>
		static void
		ConvertFrom36 (
			string	str,
			byte[]	bits,
			ref int nbits
			)
		{
			for ( int i=0; i < str.Length; i++ )
			{
				byte b = (byte)_digits.IndexOf (str[i]);

				for ( int j=32; j != 0; j >>= 1 )
					bits[nbits++] = (byte) ((b & j) == 0 ?  0 : 1);
			}
		}

		/// <summary>
		/// Up to 13 leading characters form the low 64-bit value and characters 13–17 the high one,
		/// each expanded least significant bit first; a shorter string leaves the high value zero.
		/// </summary>
		private static void ConvertFromProductString(
			string	str,
			byte[]	bits
			)
		{
			ulong a = 0;
			int i;

			for( i=0; i < 13 && i < str.Length; i++ )
			{
				a *= 36;
				a += (ulong) _digits.IndexOf( str[i] );
			}

			ulong b = 0;
			for( i=13; i < 18 && i < str.Length; i++ )
			{
				b *= 36;
				b += (ulong) _digits.IndexOf( str[i] );
			}

			int bitpos = 0;
			for( ulong j=1; j != 0 && j <= ((ulong)1<<63) && j>0;  j <<= 1 )
			{
				bits[bitpos++] = (byte) ((a & j) == 0 ?  0 : 1);
			}

			for( ulong j=1; j != 0 && j <= (1<<20) && j>0; j <<= 1 )
			{
				bits[bitpos++] = (byte) ((b & j) == 0 ?  0 : 1);
			}
		}


		/// <summary>
		/// Reads the whole string as one base-36 number and spreads its low 46 bits, least
		/// significant first.
		/// </summary>
		static void
		ConvertFromSelectionString (
			string	str,
			byte[]	bits
			)
		{
			ulong data = 0;

			for ( int i=0; i < str.Length; i++ )
			{
				data *= 36;
				data += (ulong) _digits.IndexOf ( str[i] );
			}

			int bitpos = 0;

			for ( ulong j=1; j != 0 && j <= ((ulong)1<<(MaxSelectionBits + PartialKeyBits - 1)) && j > 0; j <<= 1 )
				bits[bitpos++] = (byte) ((data & j) == 0 ?  0 : 1);
		}

	
		static void
		ConvertStringToBits (
			string str,
			int len,
			byte[]	bits,
			ref int nbits
			)
		{
			for ( int i=0; i < len; i++ )
			{
				byte b = (byte)_digits.IndexOf (str[i]);

				// maxPrefix is 16, so this reads five bits per character.
				for ( int j=maxPrefix; j != 0; j >>= 1 )
					bits[nbits++] = (byte) ((b & j) == 0 ? 0 : 1);
			}
		}

		/// <summary>
		/// Entry 0 holds the rounded average of the characters' _digits indexes and each later
		/// entry the difference from it. For AB, indexes 10 and 11 give (21 + 1) / 2 = 11, so the
		/// result is 11, -1, 0. An empty string yields a single 0.
		/// </summary>
		static sbyte[]
		ConvertStringToBytes (
			string str
			)
		{
			int	len = str.Length;

			int i=0;
			int j=0;

			if (len > 0)
			{
				for ( ;j < len; j++ )
					i += _digits.IndexOf (str[j]);

				i += len/2;
				i /= len;
			}

			sbyte[] bytes = new sbyte [len + 1];
			Array.Clear (bytes, 0, bytes.Length);

			bytes[0] = (sbyte) i;
				
			for ( j=0; j < len; j++ ){
				sbyte c = (sbyte)_digits.IndexOf (str[j]);
				bytes[j+1] = (sbyte) (c - i);
			}

			return bytes;
		}


		/// <summary>
		/// Five bits per character with maxPrefix as the top bit; nbits must be a multiple of five
		/// or the loop reads past it.
		/// </summary>
		static string
		ConvertTo32 (
			byte[]	bits,
			int nbits
			)
		{
			StringBuilder	sb = new StringBuilder ();
			int	b;

			for ( int i=0; i < nbits; )
			{
				b = 0;
				for ( int j=maxPrefix; j != 0; j >>= 1)
				{
					if (bits[i++] != 0)
						b |= j;
				}
				sb.Append (_digits[b]);
			}
	        return sb.ToString ();
		}

		static string
		ConvertTo36 (
			byte[]	bits,
			int nbits
			)
		{
			StringBuilder	sb = new StringBuilder ();
			int	b;

			for ( int i=0; i < nbits; )
			{
				b = 0;
				for ( int j=32; j != 0; j >>= 1)
				{
					if (bits[i++] != 0)
						b |= j;
				}
				sb.Append (_digits[b]);
			}
			return sb.ToString ();
		}

		/// <summary>
		/// Packs bits 0–63 into a and 64–83 into b, least significant first, and writes each in
		/// base 36. When b is nonzero, a is padded to 13 digits so ConvertFromProductString can
		/// split at character 13; when both are zero the result is 0.
		/// </summary>
		private static string ConvertToProductString(
			byte[]	bits
			)
		{
			ulong a = 0;
			ulong curval = 1;
			int i;
			for( i=0; i < 64; i++ )
			{
				if (bits[i] != 0)
					a |= curval;

				curval <<= 1;
			}

			ulong b = 0;
			curval = 1;
			int numBitsToRead = 84;
			for( i=64; i < numBitsToRead; i++ )
			{
				if (bits[i] != 0)
					b |= curval;

				curval <<= 1;
			}

			StringBuilder na = new StringBuilder();
			while( a > 0 )
			{
				char c = (char)(a % 36);

				na.Append( _digits[(int)c] );
				a /= 36;
			}

			if (b > 0)
				while (na.Length < 13)
					na.Append('0');

			StringBuilder nb = new StringBuilder();
			while( b > 0 )
			{
				char c = (char)(b % 36);

				nb.Append( _digits[(int)c] );
				b /= 36;
			}
			char[] arrA = na.ToString().ToCharArray();
			char[] arrB = nb.ToString().ToCharArray();
			Array.Reverse( arrA, 0, arrA.Length );
			Array.Reverse( arrB, 0, arrB.Length );
			string str = new string( arrA ) + new string( arrB );
			if (str.Length == 0)
				return "0";
			else
				return str;
		}


		static string
		ConvertToSelectionString (
			byte[]	bits
			)
		{
			ulong data = 0;
			ulong curval = 1;

			for ( int i=0; i < MaxSelectionBits + PartialKeyBits; i++ )
			{
				if (bits[i] != 0)
					data |= curval;

				curval <<= 1;
			}

			StringBuilder sb = new StringBuilder ();

			while (data > 0)
			{
				char c = (char) (data % 36);

				sb.Append (_digits[(int)c]);
				data /= 36;
			}

			char[] arr = sb.ToString ().ToCharArray ();
			Array.Reverse (arr, 0, arr.Length);

			if (arr.Length == 0)
				return "0";
			else
				return new string (arr);
		}
	
		/// <summary>
		/// Reads prefix bits up to the first 00 pair, skips that pair, and finds the matching
		/// _prefix row. The row number is both the returned index and the count of data bits read
		/// next, most significant first. Six bits without a 00 pair count as the whole prefix, with
		/// no pair skipped.
		/// </summary>
		static void
		Decode (
			byte[]	bits,
			ref int pos,
			out int data,
			out int index
			)
		{
			sbyte[] prefix = new sbyte[6] { -1, -1, -1, -1, -1, -1 };

			int i, j;
			for ( i=0; i < 6; i++ )
			{
				if (bits[pos] == 0 && bits[pos+1] == 0){
					pos += 2;
					break;
				}
				prefix[i] = (sbyte)bits[pos++];
			}

			for ( index = 0; index < maxPrefix; index++)
			{
				for ( j=0; j < 6; j++ )
				{
					if (_prefix[index, j] != prefix[j])
						break;
				}
				if (j == 6)
					break;
			}

			for ( data = 0, i=0; i < index; i++ )
			{
				data <<= 1;
				data |= bits[pos++];
			}
		}
		

		/// <summary>
		/// Six bits give entry 0. Each later value is m 1 bits, a 0, a sign bit and m+1 data bits
		/// (m when m is 3), added to an offset of 0, 2, 6 or 14. A sign of 1 turns v into -(v + 1),
		/// and four 1 bits end decoding.
		/// </summary>
		static sbyte[]
		DecodeBits (
			byte[]	bits,
			ref int nbytes
			)
		{
			sbyte[] bytes = new sbyte [nbytes * 2];
			int	p=0;

			for ( int i=0; i < 6; i++ )
			{
				bytes[0] <<= 1;
				bytes[0] = (sbyte) (bytes[0] | bits[p++]);
			}

			for ( int cnt = 1; true; cnt++)
			{
				int i = 0;
				int j = 2;
				int m = 0;

				for ( ; bits[p] == 1; m++)
				{
					if (m == 4)
					{
						nbytes = cnt;
						return bytes;
					}
				
					i += j;

					if (m != 2) // m is zero based, so 2 == the 3rd element
						j *= 2;
					++p;
				}

				p++;

				bool s = bits[p++] == 1 ? true : false;

				for ( int k = m < 3 ? m+1 : m; k != 0; k-- )
				{
					bytes[cnt] <<= 1;
					bytes[cnt] = (sbyte) (bytes[cnt] | bits[p++]);
				}

				bytes[cnt] += (sbyte)i;

				if (s)
				{
					bytes[cnt] += 1;
					bytes[cnt] = (sbyte)(-bytes[cnt]);
				}
			}
		}



		/// <summary>
		/// Index 0, the bare 00 EncodeCount writes, means 1295; index 1 gives 0–1, index 2 gives
		/// 2–5 and index 3 gives 6–13.
		/// </summary>
		static int DecodeCount (
			byte[] bits,
			ref int pos
			)
		{
			int data;
			int	n;
			Decode( bits, ref pos, out data, out n );

			if (n == 0)
				data = 1295;
			else
			{
				int summed = 0, power = 2;
				for( int j=1; j < n; j++ )
				{
					summed += power;
					power *= 2;
				}
				data += summed;
			}
		    
			return data;
		}


		/// <summary>
		/// Like DecodeCount but offset by one more: index 1 gives 1–2 and index 2 gives 3–6.
		/// </summary>
		static int DecodeDate (
			byte[] bits,
			ref int pos
			)
		{
			int data;
			int	n;
			Decode( bits, ref pos, out data, out n );

			if (n == 0)
				data = NoExpirationDate;
			else
			{
				int summed = 1, power = 2;
				for( int j=1; j < n; j++ )
				{
					summed += power;
					power *= 2;
				}
				data += summed;
			}
		    
			return data;
		}

		/// <summary>
		/// Index 0 means 1; otherwise row 2 followed by 01 gives data 1 plus offset 4, which is 5,
		/// matching EncodeID(5).
		/// </summary>
		static int DecodeID (
			byte[] bits,
			ref int pos
			)
		{
			int data;
			int	n;
			Decode( bits, ref pos, out data, out n );

			if (n == 0)
				data = 1;
			else
			{
				int summed = 1, power = 1;
				for( int j=0; j < n; j++ )
				{
					summed += power;
					power *= 2;
				}
				data += summed;
			}
		    
			return data;
		}


		/// <summary>
		/// Example -3: it is negative, so it becomes 2, which passes whole = 1 once, leaving one 1
		/// bit, per = 2 and two data bits; the output is 1, 0, 1, 00.
		/// </summary>
		static void
		EncodeBytes (
			sbyte[]	bytes,
			int	nbytes,
			byte[]	bits,
			ref int nbits
			)
		{

			for ( byte j=32; j != 0; j >>= 1 )
				bits[nbits++] = (byte) ((bytes[0] & j) == 0 ?  0 : 1);
		  
			for ( int i=1; i < nbytes; i++ )
			{
				sbyte data = bytes[i];
				bool blnNeg = data < 0;
				if (blnNeg)
				{
					data = (sbyte) - data;
					data = (sbyte) (data - 1);
				}

				int whole=1, per = 0;
				int per2 = 4, n = 0;
				int j = 0;

				// Each pass moves to the next range: whole is its top, per its first value and n +
				// 1 its data width; the width stays 3 for the range 14–21.
				for ( ; data > whole; j++ )
				{
					per = whole + 1;
					whole +=per2;
					if (j != 1) // j is zero based, so remember 1 == 2nd
						per2 *= 2;
					if (j != 2)
						n++;
				}
		     
				data = (sbyte)(data - per);

				for ( int k=0; k < j; k++ )
					bits[nbits++] = 1;

				bits[nbits++] = 0; //add separator

				//i.e. extended
				bits[nbits++] = (byte) (blnNeg ? 1 : 0);
					
				//write data bits

				int power = 1 << n;
					
				for ( ; power != 0; power >>= 1)
					bits[nbits++] = (byte) ((data & power) == 0 ? 0 : 1);
			}
		}


		static void
		EncodeCount (
			byte[]	bits,
			ref int pos,
			int	count
			)
		{
			// 1295 becomes a bare 00 pair and larger counts write nothing; others start at index
			// 1, so 0 and 1 take one data bit.
			if (count == 1295)
			{
				bits[pos++] = 0;
				bits[pos++] = 0;
			}
			else if (count < 1295)
				Encode (bits, ref pos, count, 1, 1);
		}


		static void
		EncodeDate (
			byte[]	bits,
			ref int pos,
			int	days
			)
		{
			// 0 and values at or past MaxSuiteID write nothing; others start at index 1, covering
			// 1–2.
			if (days == NoExpirationDate)
			{
				bits[pos++] = 0;
				bits[pos++] = 0;
			}
			else if (days != 0 && days < MaxSuiteID)
			{
				Encode (bits, ref pos, days, 1, 2);
			}
		}


		static void
		EncodeID (
			byte[]	bits,
			ref int pos,
			int id
			)
		{
			// ID 1 comes out as row 0, a 00 pair and no data bits.
			if (id != 0 && id <= MaxSuiteID)
				Encode (bits, ref pos, id, 0, 1);
		}


		/// <summary>
		/// Grows the range until data fits, limit being its top and div twice its size. For data 5
		/// from index 0, limit 1: limit goes to 3 then 7, div ends at 8 and index at 2, so 5 - (7 -
		/// 4 + 1) = 1 is written as 01.
		/// </summary>
		static void
		Encode (
			byte[]	bits,
			ref int pos,
			int	data,
			int	index,
			long limit
			)
		{
			long div = 1 << 1 << index;

			while (data > limit)
			{
				limit += (long) div;
				div *= 2;
				++index;
			}

			data -= (int) (limit - (div >> 1) + 1);

			int i;
			for ( i=0; _prefix[index, i] != -1; i++ )
				bits[pos++] = (byte)_prefix[index, i];

			bits[pos++] = 0;
			bits[pos++] = 0;

			// 1 << 15 >> (16 - index) is the top of index bits; at index 0 it is 0, so no data
			// bits follow.
			for ( int j=1 << 15 >> (maxPrefix - index); j != 0; j >>= 1 )
				bits[pos++] = (byte) ((data & j) == 0 ? 0 : 1);
		}
		
		
		
		/// <summary>
		/// Reads back the day, month and year that BuildKey packed into _key.
		/// </summary>
		internal DateTime 
		GetDateFromKey()
		{
		    int year  = ((_key & 0x7F00) >> 8) + 1997;
		    int month = ((_key & 0x3C) >> 2)	;
		    int day   = ((_key & 0x3E0000) >> 17);

		    DateTime dt = new DateTime(year,month,day);
		    return dt;
		}

    }
}
