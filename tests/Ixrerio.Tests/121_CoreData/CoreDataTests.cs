/*
 * Tests password handling in PasswordInfoDoc and UserDoc, plus AnnotationDoc's optional font
 * colour and the eviction order of LRUCache. Passwords are checked against the stored value with
 * case sensitivity. A repeat of the current password is refused, and a replaced password moves to
 * OldPasswords. The conversion test builds old-format user XML by calling the private static
 * EncryptPassword through reflection.
 */
using System.Reflection;
using System.Text;
using Core.Data;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    public class CoreDataTests
    {
        [Fact]
        public void ChangedPasswordIsCheckedAgainstItsHash()
        {
            var info = new PasswordInfoDoc();
            Assert.True(info.ChangePassword("Secret#1"));
            Assert.True(info.CheckPassword("Secret#1"));
            Assert.False(info.CheckPassword("secret#1"));
        }

        [Fact]
        public void ChangingToTheSamePasswordIsRefusedAndTheOldOneIsKept()
        {
            var info = new PasswordInfoDoc();
            Assert.True(info.ChangePassword("First#1"));
            Assert.False(info.ChangePassword("First#1"));
            Assert.True(info.ChangePassword("Second#2"));
            Assert.Equal(1, info.OldPasswords.Count);
            Assert.True(info.OldPasswords[0].CheckPassword("First#1"));
        }

        [Fact]
        public void AnOldUserWhosePasswordsShareOneChangeTimeIsConverted()
        {
            // The old format kept the password both on the user and on an application, here with no change time on either.
            var encrypt = typeof(PasswordInfoDoc).GetMethod("EncryptPassword", BindingFlags.NonPublic | BindingFlags.Static);
            // The bytes from EncryptPassword are hex-encoded for both password attributes below.
            string hex = SysConvert.ByteArrayToHexString((byte[])encrypt.Invoke(null, new object[] { "Secret#1" }));
            var user = new UserDoc();
            Assert.True(user.Load(Encoding.UTF8.GetBytes("<USER id='ADJ' version='0'><PASSWORD_INFO password='" + hex +
                "'/><APPLICATIONS><APPLICATION id='1'><PASSWORD_INFO password='" + hex + "'/></APPLICATION></APPLICATIONS></USER>"), false));
            // Loading a user with version 0 converts it, so Version reads 1 and the same password
            // still checks.
            Assert.Equal(1, user.Version);
            Assert.True(user.CheckPassword("Secret#1"));
        }

        [Fact]
        public void ClearingAnAnnotationsFontColorRemovesIt()
        {
            var annotation = new AnnotationDoc { FontColor = 0xFF0000u };
            Assert.True(annotation.HasFontColor);
            // Setting the colour to null is what clears it, and HasFontColor then reports false.
            annotation.FontColor = null;
            Assert.False(annotation.HasFontColor);
        }

        [Fact]
        public void CacheEvictsTheLeastRecentlyUsedEntry()
        {
            // The capacity is 2, and reading "a" makes it more recent than "b", so adding "c"
            // evicts "b".
            var cache = new LRUCache<string, int>(2);
            cache.Add("a", 1);
            cache.Add("b", 2);
            Assert.Equal(1, cache.Get("a"));
            cache.Add("c", 3);
            Assert.False(cache.ContainsKey("b"));
            Assert.True(cache.ContainsKey("a"));
            Assert.True(cache.ContainsKey("c"));
        }
    }
}
