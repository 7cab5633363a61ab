/*
 * Checks EstimateKeyPlus's key string. Serializing and parsing it back keeps every field,
 * including a project name that holds the | delimiter, and a string without the trailing delimiter
 * parses to null.
 */
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    public class EstimateKeyPlusTests
    {
        [Fact]
        public void KeyPlusRoundTripsThroughItsKeyString()
        {
            var key = new EstimateKeyPlus(3, "PROF", "Smith|Roof", "a1b2-c3");

            var text = key.SerializeEstKey();
            var back = text.DeserializeEstKeyPlus();

            Assert.NotNull(back);
            Assert.Equal("a1b2-c3", back.ProjectID);
            Assert.Equal(3, back.Instance);
            Assert.Equal("PROF", back.ProfileCode);
            Assert.Equal("Smith|Roof", back.ProjectName);
            // Equality and a second serialization both match, so the round trip loses nothing.
            Assert.Equal(key, back);
            Assert.Equal(text, back.SerializeEstKey());
        }

        [Fact]
        public void KeyStringWithoutTrailingDelimiterIsRejected()
        {
            Assert.Null("3|a1b2-c3".DeserializeEstKeyPlus());
        }
    }
}
