// Defines a class that contains encrypted Import/Export API user objects.
using System;
using Core.Sys;

namespace Ixrerio.App.ImportExportAPI
{
    /// <summary>
    /// Stores a user list as Base64 text in one attribute and only decrypts and parses it when
    /// ValidateUser is called with a key; the decrypted text is loaded into the private
    /// ImportExportAPIUsersDoc and ImportExportAPIUserDoc types below, which are not usable outside
    /// this class.
    /// </summary>
    internal sealed class EncryptedImportExportAPIUsersDoc : XactDoc
    {
        /// <summary>
        /// Root element tag, used both by the base constructor and by EleTag.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("EncryptedImportExportAPIUsers");
        /// <summary>
        /// Attribute that Hex reads and writes.
        /// </summary>
        private static readonly XMLTag ATTR_HEX = XMLTagStrings.GetTag("hex");

        //----------------------------------------------------------------------------
        internal EncryptedImportExportAPIUsersDoc()
            : base(TAG_ID)
        {
            // Nothing to do
        }

        //----------------------------------------------------------------------------
        internal EncryptedImportExportAPIUsersDoc([NotNull] EncryptedImportExportAPIUsersDoc peer)
            : base(peer)
        {
            // Nothing to do
        }

        //----------------------------------------------------------------------------
        protected override XMLTag EleTag
        {
            get
            {
                return TAG_ID;
            }
        }

        //----------------------------------------------------------------------------
        [NotNull]
        private String Hex
        {
            get
            {
                // GetUsersDoc passes this value straight to Convert.FromBase64String, so anything
                // other than valid Base64 text here throws FormatException there.
                return ReadString(ATTR_HEX);
            }

            set
            {
                Write(ATTR_HEX, value);
            }
        }

        //----------------------------------------------------------------------------
        [NotNull]
        private static Encryption GetEncryptor([NotNull] String key)
        {
            // The key is Base64 text, not raw bytes; a key string that is not valid Base64 throws
            // FormatException before any decryption takes place.
            Encryption encryptor = new Encryption(Convert.FromBase64String(key), Convert.FromBase64String(@"AAAAAAAAAAA="));
            return encryptor;
        }

        //----------------------------------------------------------------------------
        [NotNull]
        private ImportExportAPIUsersDoc GetUsersDoc([NotNull] String key)
        {
            // Decoding first, then decrypting, then parsing: each step needs the previous step's
            // output, and any of them can fail for a wrong key or damaged attribute text.
            Byte[] encryptedBytes = Convert.FromBase64String(Hex);
            Byte[] decryptedBytes = GetEncryptor(key).DecryptBytes(encryptedBytes);
            ImportExportAPIUsersDoc doc = new ImportExportAPIUsersDoc();
            // When the decrypted bytes do not load as a user list, an empty container is returned
            // instead, so the lookup in ValidateUser finds no id and the result is false rather
            // than an error.
            if (doc.Load(decryptedBytes, false))
            {
                return doc;
            }
            else
            {
                return new ImportExportAPIUsersDoc();
            }
        }

        //----------------------------------------------------------------------------
        internal void Assign([NotNull] EncryptedImportExportAPIUsersDoc peer)
        {
            // Narrows the parameter to this document type; the copy itself is done entirely by the
            // base class.
            base.Assign(peer);
        }

        //----------------------------------------------------------------------------
        internal Boolean ValidateUser([NotNull] String key, [NotNull] String id, [NotNull] String password, out Boolean isTest)
        {
            // Starts as true so that an unknown id, or a list that failed to load, reports test
            // mode along with the false result.
            isTest = true;

            ImportExportAPIUsersDoc usrs = GetUsersDoc(key);
            ImportExportAPIUserDoc user;
            // The container finds users by the key from ImportExportAPIUserDoc.GetKey, which is
            // the id attribute, so id is matched against that attribute.
            if (!usrs.Get(id, out user))
            {
                return false;
            }

            // Set before the password check, so a known id with a wrong password still returns
            // that user's real test flag.
            isTest = user.IsTest;

            // Ordinal, case-sensitive comparison: stored "Pass1" against supplied "pass1" gives
            // false.
            return (password == user.Password);
        }

        //----------------------------------------------------------------------------
        private class ImportExportAPIUserDoc : XactDocContained
        {
            /// <summary>
            /// Element tag for one user; each field below is stored as an attribute on this
            /// element.
            /// </summary>
            private static readonly XMLTag IEAU_TAG_ID = XMLTagStrings.GetTag("ImportExportAPIUser");
            private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
            private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
            private static readonly XMLTag ATTR_PASSWORD = XMLTagStrings.GetTag("password");
            private static readonly XMLTag ATTR_TEST = XMLTagStrings.GetTag("test");

            //------------------------------------------------------------------------
            public ImportExportAPIUserDoc()
                : base(IEAU_TAG_ID)
            {
            }

            //------------------------------------------------------------------------
            protected override XMLTag EleTag
            {
                get
                {
                    return IEAU_TAG_ID;
                }
            }

            //------------------------------------------------------------------------
            internal string ID
            {
                get
                {
                    return ReadString(ATTR_ID);
                }

                set
                {
                    Write(ATTR_ID, value);
                }
            }

            //------------------------------------------------------------------------
            internal string Name
            {
                get
                {
                    return ReadString(ATTR_NAME);
                }

                set
                {
                    Write(ATTR_NAME, value);
                }
            }

            //------------------------------------------------------------------------
            internal string Password
            {
                get
                {
                    return ReadString(ATTR_PASSWORD);
                }

                set
                {
                    Write(ATTR_PASSWORD, value);
                }
            }

            //------------------------------------------------------------------------
            internal bool IsTest
            {
                get
                {
                    // The flag is read from the test attribute, and ValidateUser hands it back to
                    // the caller through isTest.
                    return ReadBool(ATTR_TEST);
                }

                set
                {
                    Write(ATTR_TEST, value);
                }
            }

            //------------------------------------------------------------------------
            public override string GetKey()
            {
                // Makes id the lookup key for ImportExportAPIUsersDoc.Get.
                return ID;
            }
        }

        //----------------------------------------------------------------------------
        private class ImportExportAPIUsersDoc : XactDocContainer<ImportExportAPIUserDoc>
        {
            /// <summary>
            /// Root tag that the decrypted content is expected to carry so that Load in GetUsersDoc
            /// can parse it as a user list.
            /// </summary>
            private static readonly XMLTag IEAUS_TAG_ID = XMLTagStrings.GetTag("ImportExportAPIUsers");

            //------------------------------------------------------------------------
            internal ImportExportAPIUsersDoc()
                : base(IEAUS_TAG_ID)
            {
            }

            //------------------------------------------------------------------------
            protected override XMLTag EleTag
            {
                get
                {
                    return IEAUS_TAG_ID;
                }
            }
        }
    }
}
