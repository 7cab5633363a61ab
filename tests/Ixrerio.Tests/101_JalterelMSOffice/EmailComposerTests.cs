/*
 * Tests three parts of the Outlook e-mail code on their own: the content inserter that the factory
 * makes, the interop composer's check of its JSON parameters, and the EmailParams parser. Each
 * test builds what it needs, and none shares state with another.
 */
using System.Linq;
using Jalterel.MSOffice.Outlook;
using Xunit;

namespace Ixrerio.Tests
{
    public class EmailComposerTests
    {
        [Fact]
        public void MessageGoesInFrontOfTheSignature()
        {
            // As the expected value shows, the new text goes at the start of the first span's
            // text, so "Regards" becomes "Hello Regards", and the second paragraph is left as it
            // was.
            var result = new EmailContentInserterFactory().MakeContentInserter()
                .InsertContent("<p><span style='a'>Regards</span></p><p><span>Old</span></p>", "Hello ");

            Assert.True(result.IsSuccess);
            Assert.Equal("<p><span style='a'>Hello Regards</span></p><p><span>Old</span></p>", result.Value);
        }

        [Theory]
        [InlineData("null", "No email parameters were given.")]
        [InlineData("", "No email parameters were given.")]
        [InlineData("{ \"Subject\": ", null)]
        public void BadParametersAreReportedBeforeOutlookIsTouched(string json, string expected)
        {
            // Both the JSON literal null and an empty string give the fixed message. Truncated
            // JSON must give some non-empty error, but its wording is not checked, because
            // expected is null.
            var error = new InteropEmailComposer().ComposeEmail(json);

            Assert.False(string.IsNullOrEmpty(error));
            if (expected != null) Assert.Equal(expected, error);
        }

        [Fact]
        public void EmptyRecipientsAreDroppedAndMissingFieldsEmpty()
        {
            // Empty strings and nulls in a recipient list are dropped, so an all-empty CC list
            // comes back empty. Fields missing from the JSON come back as empty collections or
            // empty strings.
            var parsed = EmailParams.Parse("{ \"ToAddresses\": [\"a@x\", \"\", null], \"ToCCAddresses\": [\"\"] }");

            Assert.True(parsed.IsSuccess);
            Assert.Equal(new[] { "a@x" }, parsed.Value.ToAddresses.ToArray());
            Assert.Empty(parsed.Value.ToCCAddresses);
            Assert.Empty(parsed.Value.Attachments);
            Assert.Equal("", parsed.Value.Subject);
            Assert.Equal("", parsed.Value.Message);
        }
    }
}
