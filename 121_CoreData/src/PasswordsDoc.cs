/*
 * Keeps a user's password state as XML documents. PasswordInfoDoc holds the current BCrypt hash,
 * the change time, the grace login count and a force-change flag, along with an OldPasswordsDoc
 * history of retired hashes. ChangePassword rejects null or the current password, hashes the new
 * value with a fresh salt, and through ChangePasswordHash moves the previous hash into the
 * history, which is then trimmed to MAX_OLD_PASSWORDS. A stored reversible "password" attribute
 * can be turned into a hash: ConvertPassword decrypts and rehashes it, and
 * RemoveEncryptedPasswords then deletes the attribute. That order matters, because converting
 * after removal writes an empty hash. EncryptPassword and DecryptPassword choose between two
 * ciphers based on BuildType.Online.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Core.Sys;

namespace Core.Data
{
    using BCrypt = BCrypt.Net.BCrypt;
    /// <summary>
    /// One retired password hash together with the time it was retired.
    /// </summary>
    public class OldPasswordDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("OLD_PASSWORD");
        private static readonly XMLTag ATTR_PASSWORD = XMLTagStrings.GetTag("password");
        private static readonly XMLTag ATTR_PASSWORD_HASH = XMLTagStrings.GetTag("passwordHash");
        private static readonly XMLTag ATTR_WHEN_RETIRED = XMLTagStrings.GetTag("whenRetired");

        public OldPasswordDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Called by ChangePasswordHash with the hash being replaced. The retirement time is
        /// stamped when the object is created.
        /// </summary>
        public OldPasswordDoc(string passwordHash)
            : base(TAG_ID)
        {
            PasswordHash = passwordHash;
            WhenRetired = new XWDateTime(true);
        }

        public OldPasswordDoc([NotNull] OldPasswordDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        private string PasswordHash
        {
            get { return ReadString(ATTR_PASSWORD_HASH); }
            set { Write(ATTR_PASSWORD_HASH, value); }
        }

        public XWDateTime WhenRetired
        {
            get { return ReadDateTime(ATTR_WHEN_RETIRED); }
            set { Write(ATTR_WHEN_RETIRED, value); }
        }

        public void Assign([NotNull] OldPasswordDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Containers look up entries by the hash text, so two entries with the same hash share a
        /// key.
        /// </summary>
        public override string GetKey()
        {
            return PasswordHash;
        }

        /// <summary>
        /// Uses the shared static check, so an entry with an empty hash matches only an empty
        /// password.
        /// </summary>
        public bool CheckPassword([NotNull] string password)
        {
            return PasswordInfoDoc.CheckPassword(password, PasswordHash);
        }

        /// <summary>
        /// Reads the hex-encoded reversible attribute, decrypts it, and rehashes it with a new
        /// salt. If the attribute is missing, the hash is set to empty. Running this after
        /// RemoveEncryptedPassword therefore wipes a hash that was already converted.
        /// </summary>
        internal void ConvertPassword()
        {
            string passwordHash = string.Empty;

            byte[] bytes = ReadByteArrayFromHex(ATTR_PASSWORD);
            if (bytes != null)
                passwordHash = BCrypt.HashPassword(PasswordInfoDoc.DecryptPassword(bytes), BCrypt.GenerateSalt());

            PasswordHash = passwordHash;
        }

        internal void RemoveEncryptedPassword()
        {
            RemoveAttribute(ATTR_PASSWORD);
        }
    }

    /// <summary>
    /// Ordered history of retired password hashes belonging to a PasswordInfoDoc.
    /// </summary>
    public class OldPasswordsDoc : XactDocContainer<OldPasswordDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("OLD_PASSWORDS");

        public OldPasswordsDoc()
            : base(TAG_ID)
        {
        }

        public OldPasswordsDoc([NotNull] OldPasswordsDoc peer)
            : base(peer)
        {
        }

        public OldPasswordsDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public void Assign([NotNull] OldPasswordsDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// The first pass counts the entries and marks entry number maxAllowed+1 as the boundary.
        /// The second pass walks backward from the last entry and removes each one retired at or
        /// before the boundary's time, stopping at the first newer entry. For example, with
        /// maxAllowed 2 and four entries ordered newest first (t4, t3, t2, t1), the boundary is t2.
        /// The pass removes t1 and t2 and stops at t3. If there are maxAllowed entries or fewer,
        /// nothing is removed.
        /// </summary>
        public void Trim(int maxAllowed)
        {
            int index = 0;

            OldPasswordDoc childDoc;
            OldPasswordDoc trimBoundaryChildDoc = null;
            if (GetFirst(out childDoc))
            {
                OldPasswordDoc lastDoc;
                do
                {
                    ++index;
                    if (index > maxAllowed)
                    {
                        if (trimBoundaryChildDoc == null)
                            trimBoundaryChildDoc = childDoc;
                    }
                    lastDoc = childDoc;
                } while (GetNext(ref childDoc));

                if (trimBoundaryChildDoc != null)
                {
                    while (lastDoc.WhenRetired <= trimBoundaryChildDoc.WhenRetired)
                    {
                        OldPasswordDoc newLastDoc = new OldPasswordDoc();
                        // Fetches the previous sibling before RemoveChild, because the removed
                        // entry can no longer be used to walk the list.
                        if (!GetPrevChild(lastDoc, newLastDoc))
                            newLastDoc = null;
                        RemoveChild(lastDoc);
                        if (newLastDoc == null)
                            break;
                        lastDoc = newLastDoc;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the zero-based position of the first entry whose hash verifies against the
        /// password, or -1 when no entry matches or the list is empty.
        /// </summary>
        public int GetIndex(string password)
        {
            int index = 0;
            OldPasswordDoc childDoc;
            if (GetFirst(out childDoc))
            {
                do
                {
                    if (childDoc.CheckPassword(password))
                        return index;
                    ++index;
                } while (GetNext(ref childDoc));
            }
            return -1;
        }

        /// <summary>
        /// Rehashes each entry's reversible attribute. It must run before RemoveEncryptedPasswords.
        /// </summary>
        internal void ConvertPasswords()
        {
            OldPasswordDoc childDoc;
            if (GetFirst(out childDoc))
            {
                do
                {
                    childDoc.ConvertPassword();
                } while (GetNext(ref childDoc));
            }
        }

        internal void RemoveEncryptedPasswords()
        {
            OldPasswordDoc childDoc;
            if (GetFirst(out childDoc))
            {
                do
                {
                    childDoc.RemoveEncryptedPassword();
                } while (GetNext(ref childDoc));
            }
        }
    }

    /// <summary>
    /// Current password state for one user application, plus its retired-password history.
    /// </summary>
    public class PasswordInfoDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PASSWORD_INFO");
        private static readonly XMLTag ATTR_PASSWORD = XMLTagStrings.GetTag("password");
        private static readonly XMLTag ATTR_PASSWORD_HASH = XMLTagStrings.GetTag("passwordHash");
        private static readonly XMLTag ATTR_PASSWORD_CHANGED = XMLTagStrings.GetTag("passwordChanged");
        private static readonly XMLTag ATTR_GRACE_LOGINS_USED = XMLTagStrings.GetTag("graceLoginsUsed");
        private static readonly XMLTag ATTR_CHANGE_PASSWORD_NEXT_LOGIN = XMLTagStrings.GetTag("changePassword");

        /// <summary>
        /// History limit that ChangePasswordHash passes to Trim after each change.
        /// </summary>
        public const int MAX_OLD_PASSWORDS = 99;

        private OldPasswordsDoc _passwords;

        public PasswordInfoDoc() : base(TAG_ID)
        {
        }

        public PasswordInfoDoc([NotNull] PasswordInfoDoc peer) : base(peer)
        {
        }

        public PasswordInfoDoc([NotNull] XactDoc parent) : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public bool HasPassword
        {
            // An empty hash means no password is set. CheckPassword then accepts only the empty
            // string.
            get { return PasswordHash.Length != 0; }
        }

        private string PasswordHash
        {
            get { return ReadString(ATTR_PASSWORD_HASH); }
            set { Write(ATTR_PASSWORD_HASH, value); }
        }

        public int GraceLoginsUsed
        {
            get { return ReadInt(ATTR_GRACE_LOGINS_USED); }
            set { Write(ATTR_GRACE_LOGINS_USED, value); }
        }

        [NotNull]
        public OldPasswordsDoc OldPasswords
        {
            // Created on first access as a child of this document. The setter assigns into that
            // child instead of replacing it.
            get { return _passwords ??
                       (_passwords = new OldPasswordsDoc(this)); }
            set { OldPasswords.Assign(value); }
        }

        public XWDateTime PasswordChanged
        {
            get { return ReadDateTime(ATTR_PASSWORD_CHANGED); }
            set { Write(ATTR_PASSWORD_CHANGED, value); }
        }

        public bool ChangePasswordNextLogin
        {
            get { return ReadBool(ATTR_CHANGE_PASSWORD_NEXT_LOGIN); }
            set { Write(ATTR_CHANGE_PASSWORD_NEXT_LOGIN, value); }
        }

        /// <summary>
        /// Deletes the reversible attribute here and on every history entry. Call it only after the
        /// Convert methods have run.
        /// </summary>
        internal void RemoveEncryptedPasswords()
        {
            RemoveAttribute(ATTR_PASSWORD);
            OldPasswords.RemoveEncryptedPasswords();
        }
        
        public void Assign([NotNull] PasswordInfoDoc peer)
        {
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            _passwords = null;
        }

        /// <summary>
        /// Returns false if either argument is null. An empty hash matches only an empty password.
        /// Any other hash is checked with BCrypt.Verify, which re-derives the hash using the salt
        /// embedded in the stored value.
        /// </summary>
        internal static bool CheckPassword(string password, string passwordHash)
        {
            if (password == null || passwordHash == null)
                return false;

            if (passwordHash.Length == 0)
                return (password.Length == 0);

            return BCrypt.Verify(password, passwordHash);
        }

        public bool CheckPassword([NotNull] string password)
        {
            if (CheckPassword(password, PasswordHash))
                return true;
                       
            return false;
        }

        /// <summary>
        /// Returns false for null and for a password equal to the current one. For example, with no
        /// stored hash a new password of "" is rejected, because the empty check matches. Otherwise
        /// it stores a freshly salted BCrypt hash and returns true.
        /// </summary>
        public bool ChangePassword(string newPassword)
        {
            if (newPassword == null)
                return false;

            if (CheckPassword(newPassword, PasswordHash))
                return false;

            ChangePasswordHash(BCrypt.HashPassword(newPassword, BCrypt.GenerateSalt()));
            return true;
        }

        /// <summary>
        /// Captures the old hash before overwriting it. If there was no previous hash, the history
        /// and ChangePasswordNextLogin are left alone. Otherwise the old hash is added relative to
        /// the first existing entry (null when the history is empty), the history is trimmed, and
        /// the force-change flag is cleared.
        /// </summary>
        private void ChangePasswordHash(string newPasswordHash)
        {
            OldPasswordDoc oldPassword = PasswordHash.Length == 0 ? null : new OldPasswordDoc(PasswordHash);

            PasswordHash = newPasswordHash;
            PasswordChanged = new XWDateTime(true);
            if (oldPassword != null)
            {
                OldPasswordsDoc oldPasswords = OldPasswords;
                oldPasswords.Add( oldPasswords.Count == 0 ? null : oldPasswords[0] ,oldPassword);
                oldPasswords.Trim(MAX_OLD_PASSWORDS);
                ChangePasswordNextLogin = false;
            }
        }


        /// <summary>
        /// Compares only the current hash, change time, grace login count and force-change flag.
        /// The history is not compared. A null argument throws when its property is read.
        /// </summary>
        public static bool PasswordInfoMatches(PasswordInfoDoc a, PasswordInfoDoc b)
        {
            return a.PasswordHash == b.PasswordHash
                && a.PasswordChanged == b.PasswordChanged
                && a.GraceLoginsUsed == b.GraceLoginsUsed
                && a.ChangePasswordNextLogin == b.ChangePasswordNextLogin;
        }

        /// <summary>
        /// Same conversion as OldPasswordDoc.ConvertPassword. A missing reversible attribute leaves
        /// the hash empty.
        /// </summary>
        internal void ConvertPassword()
        {
            string passwordHash = string.Empty;

            byte[] bytes = ReadByteArrayFromHex(ATTR_PASSWORD);
            if (bytes != null)
                passwordHash = BCrypt.HashPassword(DecryptPassword(bytes), BCrypt.GenerateSalt());

            PasswordHash = passwordHash;
        }

        /// <summary>
        /// Converts this document, then its history. The document is added to the caller's list
        /// keyed by PasswordChanged only when the conversion produced a non-empty hash.
        /// </summary>
        internal void ConvertPasswords(SysSortedList<XWDateTime, PasswordInfoDoc> passwords)
        {
            ConvertPassword();
            if (!string.IsNullOrEmpty(PasswordHash))
                passwords.AddIfNotExists(PasswordChanged, this);

            OldPasswords.ConvertPasswords();
        }

        [NotNull]
        private static Encryption Encryptor
        {
            // A new Encryption instance is built on every access from two fixed Base64 byte
            // constants.
            get { return new Encryption(Convert.FromBase64String("S0VZX0hFUkU="), Convert.FromBase64String("SVZfSEVSRSE=")); }
        }

        internal static byte[] EncryptPassword(string password)
        {
            // Non-online builds use the Encryption cipher. Online builds use the TripleDES and
            // Base64 format.
            if (BuildType.Online == BuildOnlineEnum.NotOnline)
                return Encryptor.Encrypt(password);
            else
                return OnlineEncrypt(password);
        }

        /// <summary>
        /// In online builds the online format is tried first. If the bytes are not valid Base64
        /// text, Convert.FromBase64String throws FormatException and the Encryption cipher is used
        /// instead, so bytes in either format can be read.
        /// </summary>
        internal static string DecryptPassword(byte[] bytes)
        {
            if (BuildType.Online == BuildOnlineEnum.NotOnline)
                return Encryptor.Decrypt(bytes);
            else
            {
                try
                {
                    return OnlineDecrypt(bytes);
                }
                catch (FormatException)
                {
                    return Encryptor.Decrypt(bytes);
                }
            }
        }

        /// <summary>
        /// The key is the 16-byte MD5 digest of a fixed UTF-8 string, used as a two-part TripleDES
        /// key. ECB mode needs no IV, so encrypting the same password always gives the same output.
        /// </summary>
        private static TripleDESCryptoServiceProvider GetOnlineProvider()
        {
            byte[] key;

            using (var md5Provider = new MD5CryptoServiceProvider())
            {
                key = md5Provider.ComputeHash(Encoding.UTF8.GetBytes("ONLINE_KEY_PLACEHOLDER"));
            }

            return new TripleDESCryptoServiceProvider
            {
                Key = key,
                Mode = CipherMode.ECB
            };
        }

        /// <summary>
        /// Encodes the password as UTF-8, encrypts it, converts the result to Base64, and returns
        /// the UTF-8 bytes of that Base64 text. OnlineDecrypt reverses these steps in the opposite
        /// order. A null password returns null.
        /// </summary>
        private static byte[] OnlineEncrypt(string password)
        {
            if (password == null)
                return null;

            Encoding encoding = Encoding.UTF8;

            using (TripleDESCryptoServiceProvider provider = GetOnlineProvider())
            {
                byte[] bytes = encoding.GetBytes(password);
                using (ICryptoTransform cryptoTransform = provider.CreateEncryptor())
                {
                    byte[] encryptedValue = cryptoTransform.TransformFinalBlock(bytes, 0, bytes.Length);
                    string base64 = Convert.ToBase64String(encryptedValue);
                    return encoding.GetBytes(base64);
                }
            }
        }

        /// <summary>
        /// Input that is not Base64 text throws FormatException before decryption starts.
        /// DecryptPassword relies on that exception to fall back to the other cipher.
        /// </summary>
        private static string OnlineDecrypt(byte[] encryptedBytes)
        {
            if (encryptedBytes == null)
                return null;

            Encoding encoding = Encoding.UTF8;

            using (TripleDESCryptoServiceProvider provider = GetOnlineProvider())
            {
                string base64 = encoding.GetString(encryptedBytes);
                byte[] encryptedValue = Convert.FromBase64String(base64);
                using (ICryptoTransform cryptoTransform = provider.CreateDecryptor())
                {
                    byte[] bytes = cryptoTransform.TransformFinalBlock(encryptedValue, 0, encryptedValue.Length);
                    return encoding.GetString(bytes);
                }
            }
        }
    }
}
