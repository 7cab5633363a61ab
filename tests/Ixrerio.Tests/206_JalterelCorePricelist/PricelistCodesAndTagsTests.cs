/*
 * Tests the price list's string forms and small rules. These cover item codes built from category,
 * selector and activity and split back apart, and tags stored as text and read back. They also
 * cover number tags under a comma-decimal culture and dates compared without a time that was not
 * entered. The last ones are phase items' pipe-separated form, the FLR_WASTE item tag, and
 * matching against a tax list.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Xunit;

namespace Ixrerio.Tests
{
    public class PricelistCodesAndTagsTests
    {
        [Fact]
        public void ItemActivityCodeSplitsBackIntoItsPieces()
        {
            string code = Item.BuildCode("DRY", "1/2", "+");
            // The selector is padded to 10 characters, so "DRY" + "1/2" padded + "+" gives a code
            // of 14 characters.
            Assert.Equal("DRY" + "1/2".PadRight(10) + "+", code);
            code.ExtractCodePieces(out string cat, out string sel, out string act);
            Assert.Equal(("DRY", "1/2", "+"), (cat, sel, act));
            // The overload with two out values reads a code built without an activity, here one
            // with a two-letter category.
            Item.BuildCode("DW", "X").ExtractCodePieces(out cat, out sel);
            Assert.Equal(("DW", "X"), (cat, sel));
        }

        [Fact]
        public void TagsSurviveTheirStoredForm()
        {
            // The choice and the value "A,1" contain a comma, and the note's value contains ^ and
            // |. All of them must come back unchanged from the stored string.
            var pick = new Tag { Name = "Grade", Type = TagTypeEnum.PickList, Choices = new List<string> { "A,1", "B" }, TagStringValue = "A,1" };
            var note = new Tag { Name = "Note", Type = TagTypeEnum.Text, TagStringValue = "x^y|z" };
            string stored = new TagCollection(new[] { pick, note }).ToString();

            var read = new TagCollection(stored);
            Assert.Equal(2, read.Count);
            Assert.Equal(new[] { "A,1", "B" }, read[0].Choices);
            Assert.Equal("A,1", read[0].TagStringValue);
            Assert.Equal("x^y|z", read.GetTagByName("Note").TagStringValue);
        }

        [Theory]
        [InlineData("Grade|7|A,B")]
        [InlineData("|0|x")]
        [InlineData("Note|0")]
        public void MalformedTagsAreRejected(string stored)
        {
            // The three inputs are a type of 7, an empty name, and a form with only two fields;
            // each must raise FormatException.
            Assert.Throws<FormatException>(() => TagCollection.DeserializeTag(stored));
        }

        [Fact]
        public void ANumberTagSetUnderACommaCultureReadsBackTheSameValue()
        {
            // The culture is saved and restored in finally, so de-DE, whose decimal separator is a
            // comma, cannot leak into other tests.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                var tag = new Tag { Name = "Height", Type = TagTypeEnum.Number };
                tag.SetValue(1.5);
                Assert.Equal(1.5, tag.GetValueNumber());
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // Noon marks a date entered without a time, so only the dates are compared; midnight is a real time.
        [Theory]
        [InlineData(12, 0, 0)]
        [InlineData(0, 0, -1)]
        public void ADateEnteredWithoutATimeComparesByDateOnly(int hour, int minute, int expected)
        {
            // May 3 at 12:00 against May 3 at 9:30 gives 0 because only the dates are compared. At
            // 0:00 the times count, and 0:00 comes before 9:30, giving -1.
            Assert.Equal(expected, new DateTime(2020, 5, 3, hour, minute, 0).CompareToIgnoreTimeIfNotEntered(new DateTime(2020, 5, 3, 9, 30, 0)));
        }

        [Fact]
        public void PhaseItemRoundTripsThroughItsStringForm()
        {
            var phase = new PhaseItem(5, "Framing", "3,4,");
            // Preds "3,4," loses its trailing comma in the string form.
            Assert.Equal("5|Framing|3,4", phase.ToString());
            Assert.False(PhaseItem.IsDifferent(phase, PhaseItem.FromString(phase.ToString())));

            // A "<null>" field reads back as a null Desc or a null Preds.
            var empty = PhaseItem.FromString("2|<null>|<null>");
            Assert.Null(empty.Desc);
            Assert.Null(empty.Preds);
            // A fourth field, or an id that is not a number, makes FromString return null rather
            // than throw.
            Assert.Null(PhaseItem.FromString("5|A|B|1"));
            Assert.Null(PhaseItem.FromString("x|Framing|1"));
        }

        [Theory]
        [InlineData("FCC", "AV", "", false, true)]
        [InlineData("FCC", "AVRS", "", false, false)]
        [InlineData("FCC", "AV", "", true, false)]
        [InlineData("FCC", "AV", "FCCCP", false, false)]
        [InlineData("FCC", "CP", "FCCCP|1", true, true)]
        public void ItemTagComesFromThePriceListRowsOrElseTheLegacyRule(string cat, string sel, string rowCodes, bool nonEnglishBase, bool expected)
        {
            // The lookup hands these rows to HasTag only for the FLR_WASTE tag. With no rows, the
            // legacy rule decides, and it tags FCC AV only when the base is English. Once rows
            // exist they decide alone, so AV is untagged when only FCCCP is listed, and FCCCP|1
            // tags CP even with a non-English base.
            var rows = ItemCodeAndValue.ListFromString(rowCodes);
            Assert.Equal(expected, ItemTags.HasTag(cat, sel, tag => tag == "FLR_WASTE" ? rows : new List<ItemCodeAndValue>(), nonEnglishBase, ItemTag.FLR_WASTE));
        }

        [Theory]
        [InlineData("DRY*, PNT P", "DRY", "12", "+", true)]
        [InlineData("DRY*, PNT P", "PNT", "P", "+", true)]
        [InlineData("DRY*, PNT P", "PNT", "S", "+", false)]
        [InlineData("dry12", "DRY", "12", "+", true)]
        [InlineData("WTR", "DRY", "12", "-", true)]
        [InlineData("DRY*", "DRY", "12", "-", false)]
        public void TaxListMatchesCategoryAndSelectorOrTheRemovalCategory(string list, string cat, string sel, string act, bool expected)
        {
            // The list entries are separated by commas. DRY* matches any DRY selector, "PNT P"
            // matches only selector P, and "dry12" shows that case is ignored. For the "-"
            // activity the list is checked for the removal category WTR instead, so "DRY*" no
            // longer matches.
            Assert.Equal(expected, ExceptionsDocExtensions.IsTaxInList(list, cat, sel, act, "WTR"));
        }
    }
}
