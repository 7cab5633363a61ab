/*
 * Checks how a tag filter tests a value and which kinds of criteria it accepts, for each target
 * tag type. Values are first converted into the type the target reads and then matched against the
 * criteria. The criteria setters are expected to throw InvalidTagFilterFormatException for kinds
 * the target does not store.
 */
using System;
using System.Globalization;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions;
using Xunit;

namespace Ixrerio.Tests
{
    public class TagFilterRulesTests
    {
        /// <summary>
        /// Text comparisons ignore case, and Negate inverts the outcome, so a contained word gives
        /// false. Between includes its upper bound, and a currency GreaterThan holds when the value
        /// equals the criterion. A text value is not counted as greater than a smaller text. A Date
        /// target compares the day alone, so a mid-afternoon value equals a midnight criterion and
        /// still falls in a range ending that day; a DateTime target also compares the time.
        /// </summary>
        [Theory]
        [InlineData(TagTypeEnum.Text, ComparisonEnum.Equals, false, "Red", null, "red", true)]
        [InlineData(TagTypeEnum.PickList, ComparisonEnum.Equals, false, "Red", null, "red", true)]
        [InlineData(TagTypeEnum.Contact, ComparisonEnum.BeginsWith, false, "jo", null, "John Smith", true)]
        [InlineData(TagTypeEnum.Resource, ComparisonEnum.Contains, true, "crew", null, "Crew B", false)]
        [InlineData(TagTypeEnum.Text, ComparisonEnum.GreaterThan, false, "a", null, "b", false)]
        [InlineData(TagTypeEnum.Text, ComparisonEnum.GreaterThan, true, "a", null, "b", true)]
        [InlineData(TagTypeEnum.Number, ComparisonEnum.Between, false, "5", "10", "10", true)]
        [InlineData(TagTypeEnum.Currency, ComparisonEnum.GreaterThan, false, "5", null, "5", true)]
        [InlineData(TagTypeEnum.Number, ComparisonEnum.LessThan, false, "5", null, "6", false)]
        [InlineData(TagTypeEnum.Number, ComparisonEnum.Equals, false, "0", null, "0", true)]
        [InlineData(TagTypeEnum.Currency, ComparisonEnum.Between, false, "0", "10", "2.5", true)]
        [InlineData(TagTypeEnum.Date, ComparisonEnum.Equals, false, "2021-03-07", null, "2021-03-07T15:00:00", true)]
        [InlineData(TagTypeEnum.DateTime, ComparisonEnum.Equals, false, "2021-03-07T00:00:00", null, "2021-03-07T15:00:00", false)]
        [InlineData(TagTypeEnum.Date, ComparisonEnum.Between, false, "2021-03-01", "2021-03-07", "2021-03-07T23:00:00", true)]
        public void ValuesAreTestedTheWayTheTargetTypeReadsThem(TagTypeEnum type, ComparisonEnum comparison, bool negate, string criteria1, string criteria2, string value, bool expected)
        {
            var filter = new TagFilter { TargetType = type, FilterType = comparison, Negate = negate, Criteria1 = criteria1, Criteria2 = criteria2 };
            // Numbers are parsed to double and dates to DateTime with the invariant culture, so
            // the rows read the same under any machine locale; other types stay strings.
            object typedValue = value;
            if (type == TagTypeEnum.Number || type == TagTypeEnum.Currency)
                typedValue = double.Parse(value, CultureInfo.InvariantCulture);
            else if (type == TagTypeEnum.Date || type == TagTypeEnum.DateTime)
                typedValue = DateTime.Parse(value, CultureInfo.InvariantCulture);

            Assert.Equal(expected, filter.IsValueValidForFilter(typedValue));
        }

        /// <summary>
        /// Text and pick lists take only strings, Number only an int and Currency only a double.
        /// Both date types take a DateTime and store it as text: the day alone for Date, the day
        /// with the time to seconds for DateTime.
        /// </summary>
        [Theory]
        [InlineData(TagTypeEnum.Text, true, false, false, null)]
        [InlineData(TagTypeEnum.PickList, true, false, false, null)]
        [InlineData(TagTypeEnum.Number, false, true, false, null)]
        [InlineData(TagTypeEnum.Currency, false, false, true, null)]
        [InlineData(TagTypeEnum.Date, false, false, false, "2021-03-07")]
        [InlineData(TagTypeEnum.DateTime, false, false, false, "2021-03-07T14:05:00")]
        public void CriteriaAreTakenOnlyInTheKindTheTargetStores(TagTypeEnum type, bool takesText, bool takesInt, bool takesDouble, string storedDate)
        {
            var filter = new TagFilter { TargetType = type };
            // Reports whether the setter accepted the value; only the format exception counts as
            // refusal, and any other exception fails the test.
            bool Takes(Action set)
            {
                try { set(); return true; }
                catch (InvalidTagFilterFormatException) { return false; }
            }

            Assert.Equal(takesText, Takes(() => filter.SetCriteriaOne("x")));
            Assert.Equal(takesInt, Takes(() => filter.SetCriteriaOne(5)));
            Assert.Equal(takesDouble, Takes(() => filter.SetCriteriaOne(5.5)));
            Assert.Equal(storedDate != null, Takes(() => filter.SetCriteriaOne(new DateTime(2021, 3, 7, 14, 5, 0))));
            // Criteria1 is read back only for the date types, whose stored text is what those rows
            // check.
            if (storedDate != null)
                Assert.Equal(storedDate, filter.Criteria1);
        }
    }
}
