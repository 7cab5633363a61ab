using Core.Data;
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
        public void CacheEvictsTheLeastRecentlyUsedEntry()
        {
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
