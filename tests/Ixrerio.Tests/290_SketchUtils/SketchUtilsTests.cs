using System.Collections.Generic;
using System.Xml;
using Sketch.Utils;
using Xunit;

namespace Ixrerio.Tests
{
    public class SketchUtilsTests
    {
        [Fact]
        public void NumbersInTextSortByValue()
        {
            var names = new List<string> { "file10", "file2", "file1" };
            names.Sort(SktStringWithNumbersComparer.GetInstance());
            Assert.Equal(new[] { "file1", "file2", "file10" }, names);
        }

        [Theory]
        [InlineData("a2", "a10", -1)]
        [InlineData("a10", "a2", 1)]
        [InlineData("abc", "abd", -1)]
        [InlineData("x5z", "x5y", 1)]
        [InlineData(null, "", 0)]
        public void ComparerRules(string x, string y, int sign)
        {
            Assert.Equal(sign, System.Math.Sign(new SktStringWithNumbersComparer().Compare(x, y)));
        }

        [Fact]
        public void SanitizerDropsCharactersXmlCannotHold()
        {
            Assert.Equal("abc", XmlSanitizer.Clean("a\u0001b\uFFFEc"));
            Assert.Throws<System.ArgumentNullException>(() => XmlSanitizer.Clean(null));
        }

        [Fact]
        public void ValidatorAcceptsTextWithinItsRules()
        {
            var validator = new SktTextValidator(2, 5, true, false, "-", SktTextValidator.CharacterCasing.Upper);
            Assert.Equal(SktTextValidator.ValidatorResultCode.OK, validator.ValidateText("AB-C"));
        }

        [Theory]
        [InlineData(2, "", SktTextValidator.ValidatorResultCode.TooShort)]
        [InlineData(1, null, SktTextValidator.ValidatorResultCode.CantBeEmpty)]
        [InlineData(2, "ABCDEF", SktTextValidator.ValidatorResultCode.TooLong)]
        [InlineData(2, "AB1", SktTextValidator.ValidatorResultCode.InvalidChars)]
        [InlineData(2, "Ab", SktTextValidator.ValidatorResultCode.InvalidChars)]
        [InlineData(2, "A B", SktTextValidator.ValidatorResultCode.InvalidChars)]
        public void ValidatorRejections(int minLength, string text, SktTextValidator.ValidatorResultCode expected)
        {
            var validator = new SktTextValidator(minLength, 5, true, false, "-", SktTextValidator.CharacterCasing.Upper);
            Assert.Equal(expected, validator.ValidateText(text));
        }

        [Fact]
        public void NameValueTextRoundTrips()
        {
            var dict = Utils.GetDictFromNameValStr("a:1;b:2:3;;c");
            Assert.Equal(new Dictionary<string, string> { { "a", "1" }, { "b", "2:3" } }, dict);
            Assert.Equal("a:1;b:2:3", Utils.GetNameValStrFromDict(dict));
        }

        [Fact]
        public void AttributeReadersAndWriters()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<n on='1' flag='true' n='x'/>");
            var node = doc.DocumentElement;
            node.WriteAttribute("len", 2.5);

            Assert.Equal("2.5", node.Attributes["len"].Value);
            Assert.True(node.GetBoolAttribute("on", out bool on) && on);
            Assert.True(node.GetBoolAttribute("flag", out bool flag));
            Assert.False(flag);
            Assert.False(node.GetIntAttribute("n", out int number));
            Assert.False(node.GetDoubleAttribute("missing", out double missing));
            Assert.Equal(double.MinValue, missing);
        }
    }
}
