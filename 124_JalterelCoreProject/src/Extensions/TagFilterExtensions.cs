/*
 * Extension methods that store, read, evaluate and describe tag filter criteria. Both criteria are
 * kept as strings on the filter. The typed setters check TargetType and convert the value to text,
 * and the typed getters parse it back, throwing InvalidTagFilterFormatException when the type does
 * not fit or the text does not parse. IsValueValidForFilter dispatches on TargetType to a date,
 * number or text comparison and then applies Negate. GetDescriptiveText builds a localized
 * sentence from the same fields. SetTag should run before the typed setters, since each of them
 * checks TargetType.
 */
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Calculations;
using Jalterel.Core.ResourceStrings.General;

namespace Jalterel.Core.Project.Extensions
{
    public static class TagFilterExtensions
    {
        /// <summary>
        /// Message shared by every setter that rejects a criterion for the filter's target type.
        /// </summary>
        private const string InvalidCriteriaValue = "Criteria value was invalid.";

        /// <summary>
        /// Used only for descriptions. "/" stands for the culture's date separator, so 7 March 2021
        /// shows as 3/7/2021 where that separator is a slash.
        /// </summary>
        private const string FormatDateString = "M/d/yyyy";

        /// <summary>
        /// Copies the raw criteria strings without checking them again against TargetType.
        /// </summary>
        public static void CopyTo(this TagFilter source, TagFilter dest)
        {
            dest.TargetName = source.TargetName;
            dest.TargetType = source.TargetType;
            dest.Negate = source.Negate;
            dest.FilterType = source.FilterType;
            dest.Criteria1 = source.Criteria1;
            dest.Criteria2 = source.Criteria2;
        }

        #region Setters

        /// <summary>
        /// Only target types outside the four typed ones take a string here. The text is stored as
        /// given, with no conversion or content check.
        /// </summary>
        public static void SetCriteriaOne(this TagFilter self, string criteria)
        {
            switch (self.TargetType)
            {
                case TagTypeEnum.DateTime:
                case TagTypeEnum.Date:
                case TagTypeEnum.Currency:
                case TagTypeEnum.Number:
                    throw new InvalidTagFilterFormatException(InvalidCriteriaValue);
            }

            self.Criteria1 = criteria;
        }

        /// <summary>
        /// Only Currency targets accept a double here; Number targets use the int overload.
        /// </summary>
        public static void SetCriteriaOne(this TagFilter self, double criteria)
        {
            if (self.TargetType != TagTypeEnum.Currency)
            {
                throw new InvalidTagFilterFormatException(InvalidCriteriaValue);
            }

            self.Criteria1 = SetCriteriaAsNumberOrCurrency(criteria);
        }

        /// <summary>
        /// Stores the integer as text, for example 42 becomes "42".
        /// </summary>
        public static void SetCriteriaOne(this TagFilter self, int criteria)
        {
            if (self.TargetType != TagTypeEnum.Number)
            {
                throw new InvalidTagFilterFormatException(InvalidCriteriaValue);
            }

            self.Criteria1 = SetCriteriaAsNumberOrCurrency(criteria);
        }

        /// <summary>
        /// Both Date and DateTime targets are accepted. The stored text form depends on which one,
        /// through SetCriteriaDateTime.
        /// </summary>
        public static void SetCriteriaOne(this TagFilter self, DateTime criteria)
        {
            if (self.TargetType != TagTypeEnum.Date && self.TargetType != TagTypeEnum.DateTime)
            {
                throw new InvalidTagFilterFormatException(InvalidCriteriaValue);
            }

            self.Criteria1 = SetCriteriaDateTime(self, criteria);
        }

        /// <summary>
        /// The second criterion is read only for Between, both when evaluating and when describing.
        /// </summary>
        public static void SetCriteriaTwo(this TagFilter self, DateTime criteria)
        {
            if (self.TargetType != TagTypeEnum.DateTime && self.TargetType != TagTypeEnum.Date)
            {
                throw new InvalidTagFilterFormatException(InvalidCriteriaValue);
            }

            self.Criteria2 = SetCriteriaDateTime(self, criteria);
        }

        public static void SetCriteriaTwo(this TagFilter self, string criteria)
        {
            switch (self.TargetType)
            {
                case TagTypeEnum.DateTime:
                case TagTypeEnum.Date:
                case TagTypeEnum.Currency:
                case TagTypeEnum.Number:
                    throw new InvalidTagFilterFormatException(InvalidCriteriaValue);
            }

            self.Criteria2 = criteria;
        }

        /// <summary>
        /// Unlike the first criterion, both Currency and Number targets accept a double here.
        /// </summary>
        public static void SetCriteriaTwo(this TagFilter self, double criteria)
        {
            if (self.TargetType != TagTypeEnum.Currency && self.TargetType != TagTypeEnum.Number)
            {
                throw new InvalidTagFilterFormatException(InvalidCriteriaValue);
            }

            self.Criteria2 = SetCriteriaAsNumberOrCurrency(criteria);
        }

        public static void SetCriteriaTwo(this TagFilter self, int criteria)
        {
            if (self.TargetType != TagTypeEnum.Number)
            {
                throw new InvalidTagFilterFormatException(InvalidCriteriaValue);
            }

            self.Criteria2 = SetCriteriaAsNumberOrCurrency(criteria);
        }

        /// <summary>
        /// Parses Criteria1 with the current culture. A null or unparsable value throws
        /// InvalidTagFilterFormatException.
        /// </summary>
        public static double GetCriteriaOneNumber(this TagFilter self)
        {
            return GetCriteriaAsNumberOrCurrency(self, self.Criteria1);
        }

        /// <summary>
        /// An empty Criteria1 gives DateTime.MinValue rather than an exception.
        /// </summary>
        public static DateTime GetCriteriaOneDateTime(this TagFilter self)
        {
            return GetCriteriaDateTime(self, self.Criteria1);
        }

        public static string GetCriteriaOneString(this TagFilter self)
        {
            return self.Criteria1;
        }

        public static double GetCriteriaTwoNumber(this TagFilter self)
        {
            return GetCriteriaAsNumberOrCurrency(self, self.Criteria2);
        }

        public static DateTime GetCriteriaTwoDateTime(this TagFilter self)
        {
            return GetCriteriaDateTime(self, self.Criteria2);
        }

        public static string GetCriteriaTwoString(this TagFilter self)
        {
            return self.Criteria2;
        }
        #endregion

        /// <summary>
        /// A helper method to populate a tag filter with the appropriate information for the given tag
        /// </summary>
        public static void SetTag(this TagFilter self, Tag t)
        {
            // Sets only the target. Criteria and comparison stay as they were, and stored criteria
            // are not converted to the new type.
            self.TargetName = t.Name;
            self.TargetType = t.Type;
        }

        /// <summary>
        /// A helper method to quickly evaluate if a given value is valid for a given tag filter
        /// </summary>
        public static bool IsValueValidForFilter(this TagFilter self, object value)
        {
            // The boxed value must match the target: a string for text-like targets, a double for
            // Currency and Number, a DateTime for dates. Anything else makes the cast throw
            // InvalidCastException, a boxed int included.
            bool result = false;
            switch (self.TargetType)
            {
                case TagTypeEnum.Contact:
                case TagTypeEnum.Resource:
                case TagTypeEnum.PickList:
                case TagTypeEnum.Text:
                    result = self.IsValueValidForFilter((string)value);
                    break;

                case TagTypeEnum.Currency:
                case TagTypeEnum.Number:
                    result = self.IsValueValidForFilter((double)value);
                    break;

                case TagTypeEnum.Date:
                case TagTypeEnum.DateTime:
                    // For Date targets the time part is dropped before comparing, so a value
                    // of 3:00 PM on a given day equals a criterion set to that day.
                    var timeValue = (DateTime)value;
                    if (self.TargetType == TagTypeEnum.Date)
                    {
                        timeValue = timeValue.Date;
                    }
                    result = self.IsValueValidForFilter(timeValue);
                    break;
            }

            // Negate is applied after the comparison. It therefore also inverts the false given to
            // target types not listed above and to unsupported comparisons.
            if (self.Negate)
            {
                return !result;
            }
            return result;
        }

        #region Descriptions
        public static string GetDescriptiveText(this TagFilter self, ITranslator translator)
        {
            // Without a translator the raw target name is shown; otherwise the translator maps it
            // to a display name.
            var name = translator == null ? self.TargetName : translator.TagTypeDescToDisplay(self.TargetName);
            string criteriaOne;
            string criteriaTwo = "";
            string returnValue;
            switch (self.TargetType)
            {
                case TagTypeEnum.Date:
                case TagTypeEnum.DateTime:
                    // Dates are shown without their time part, even for DateTime targets.
                    criteriaOne = self.GetCriteriaOneDateTime().Date.ToString(TagFilterExtensions.FormatDateString);
                    break;

                default:
                    criteriaOne = self.GetCriteriaOneString();
                    break;
            }

            // For comparisons other than Between, Criteria2 is never parsed and the second
            // placeholder stays empty.
            if (self.FilterType == ComparisonEnum.Between)
            {
                switch (self.TargetType)
                {
                    case TagTypeEnum.Date:
                    case TagTypeEnum.DateTime:
                        criteriaTwo = self.GetCriteriaTwoDateTime().Date.ToString(TagFilterExtensions.FormatDateString);
                        break;

                    default:
                        criteriaTwo = self.GetCriteriaTwoString();
                        break;
                }
            }

            // Each comparison has a plain and a negated resource string. A comparison without a
            // case here gives an empty description.
            switch (self.FilterType)
            {
                case ComparisonEnum.BeginsWith:
                    returnValue = self.Negate
                        ? GeneralStrings.TAG_FILTER_BEGINS_WITH_NEGATIVE(name, criteriaOne)
                        : GeneralStrings.TAG_FILTER_BEGINS_WITH(name, criteriaOne);
                    break;

                case ComparisonEnum.EndsWith:
                    returnValue = self.Negate
                        ? GeneralStrings.TAG_FILTER_ENDS_WITH_NEGATIVE(name, criteriaOne)
                        : GeneralStrings.TAG_FILTER_ENDS_WITH(name, criteriaOne);
                    break;

                case ComparisonEnum.Contains:
                    returnValue = self.Negate
                        ? GeneralStrings.TAG_FILTER_CONTAIN_NEGATIVE(name, criteriaOne)
                        : GeneralStrings.TAG_FILTER_CONTAIN(name, criteriaOne);
                    break;

                case ComparisonEnum.Between:
                    returnValue = self.Negate
                        ? GeneralStrings.TAG_FILTER_BETWEEN_NEGATIVE(name, criteriaOne, criteriaTwo)
                        : GeneralStrings.TAG_FILTER_BETWEEN(name, criteriaOne, criteriaTwo);
                    break;

                case ComparisonEnum.Equals:
                    returnValue = self.Negate
                        ? GeneralStrings.TAG_FILTER_EQUALS_NEGATIVE(name, criteriaOne)
                        : GeneralStrings.TAG_FILTER_EQUALS(name, criteriaOne);
                    break;

                case ComparisonEnum.GreaterThan:
                    returnValue = self.Negate
                        ? GeneralStrings.TAG_FILTER_GREATER_THAN_NEGATIVE(name, criteriaOne)
                        : GeneralStrings.TAG_FILTER_GREATER_THAN(name, criteriaOne);
                    break;

                case ComparisonEnum.LessThan:
                    returnValue = self.Negate
                        ? GeneralStrings.TAG_FILTER_LESS_THAN_NEGATIVE(name, criteriaOne)
                        : GeneralStrings.TAG_FILTER_LESS_THAN(name, criteriaOne);
                    break;

                default:
                    returnValue = "";
                    break;
            }

            return returnValue;
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Convert.ToString formats the integer with the current culture.
        /// </summary>
        private static string SetCriteriaAsNumberOrCurrency(int criteria)
        {
            return Convert.ToString(criteria);
        }

        /// <summary>
        /// Formats with the current culture, so 12.5 becomes "12.5" or "12,5" depending on the
        /// decimal separator. GetCriteriaAsNumberOrCurrency parses it back with that same culture.
        /// </summary>
        private static string SetCriteriaAsNumberOrCurrency(double criteria)
        {
            try
            {
                return Convert.ToString(criteria);
            }
            catch (Exception)
            {
                throw new InvalidTagFilterFormatException(InvalidCriteriaValue);
            }
        }

        /// <summary>
        /// Date stores "yyyy-MM-dd", while DateTime adds "T" and a 24-hour time, for example
        /// "2021-03-07T14:05:00".
        /// </summary>
        private static string SetCriteriaDateTime(this TagFilter self, DateTime criteria)
        {
            return self.TargetType == TagTypeEnum.Date
                ? criteria.ToString("yyyy-MM-dd")
                : criteria.ToString("yyyy-MM-dd") + "T" + criteria.ToString("HH:mm:ss");
        }

        private static double GetCriteriaAsNumberOrCurrency(this TagFilter self, string criteria)
        {
            try
            {
                var num = Convert.ToDouble(criteria);
                if (criteria != null)
                {
                    return num;
                }
            }
            catch (FormatException)
            {
                throw new InvalidTagFilterFormatException("Value of the tag filter criteria cannot be parsed to a double");
            }
            throw new InvalidTagFilterFormatException("Value of the tag filter criteria cannot be parsed to a double");
        }

        private static DateTime GetCriteriaDateTime(this TagFilter self, string criteria)
        {
            // TryParse leaves MinValue when it fails. An empty string therefore returns MinValue
            // silently, while any other unparsable text throws. Text that parses exactly to
            // MinValue also throws. Parsing uses the current culture.
            var returnValue = new DateTime();
            DateTime.TryParse(criteria, out returnValue);

            if (criteria.Length != 0 && returnValue == DateTime.MinValue)
            {
                throw new InvalidTagFilterFormatException("Value of the tag filter criteria cannot be parsed to a DateTime");
            }

            return returnValue;
        }

        /// <summary>
        /// Between includes both ends. Equals on a DateTime target compares down to the second.
        /// </summary>
        private static bool IsValueValidForFilter(this TagFilter self, DateTime dateTime)
        {
            bool returnValue;
            // Criterion one is parsed before the switch, so an unparsable Criteria1 throws even
            // for comparisons that fall to the default case.
            var criteriaOne = self.GetCriteriaOneDateTime();
            switch (self.FilterType)
            {
                case ComparisonEnum.Equals:
                    returnValue = dateTime.CompareTo(criteriaOne) == 0;
                    break;

                case ComparisonEnum.GreaterThan:
                    returnValue = dateTime.CompareTo(criteriaOne) > 0;
                    break;

                case ComparisonEnum.LessThan:
                    returnValue = dateTime.CompareTo(criteriaOne) < 0;
                    break;

                case ComparisonEnum.Between:
                    returnValue = (dateTime.CompareTo(criteriaOne) >= 0) && (dateTime.CompareTo(self.GetCriteriaTwoDateTime()) <= 0);
                    break;

                default:
                    returnValue = false;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Every case compares through SysMath.CompareDoubles and parses the criteria again on each
        /// call. Between needs the value to sit within both criteria, ends included.
        /// </summary>
        private static bool IsValueValidForFilter(this TagFilter self, double numberValue)
        {
            bool returnValue;
            switch (self.FilterType)
            {
                case ComparisonEnum.Equals:
                    returnValue = SysMath.CompareDoubles(numberValue, self.GetCriteriaOneNumber()) == 0;
                    break;

                case ComparisonEnum.GreaterThan:
                    returnValue = SysMath.CompareDoubles(numberValue, self.GetCriteriaOneNumber()) >= 0;
                    break;

                case ComparisonEnum.LessThan:
                    returnValue = SysMath.CompareDoubles(numberValue, self.GetCriteriaOneNumber()) <= 0;
                    break;

                case ComparisonEnum.Between:
                    returnValue = SysMath.CompareDoubles(numberValue, self.GetCriteriaOneNumber()) >= 0;
                    returnValue = returnValue && (SysMath.CompareDoubles(numberValue, self.GetCriteriaTwoNumber()) <= 0);
                    break;

                default:
                    returnValue = false;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Comparisons ignore case under the current culture. Contains upper-cases both sides, so
        /// "Oak" contains "OA". Between, GreaterThan and LessThan fall to false for text.
        /// </summary>
        private static bool IsValueValidForFilter(this TagFilter self, string textValue)
        {
            bool returnValue;
            switch (self.FilterType)
            {
                case ComparisonEnum.BeginsWith:
                    returnValue = textValue.StartsWith(self.GetCriteriaOneString(), StringComparison.CurrentCultureIgnoreCase);
                    break;

                case ComparisonEnum.EndsWith:
                    returnValue = textValue.EndsWith(self.GetCriteriaOneString(), StringComparison.CurrentCultureIgnoreCase);
                    break;

                case ComparisonEnum.Equals:
                    returnValue = string.Compare(textValue, self.GetCriteriaOneString(), StringComparison.CurrentCultureIgnoreCase) == 0;
                    break;

                case ComparisonEnum.Contains:
                    returnValue = textValue.ToUpper().Contains(self.GetCriteriaOneString().ToUpper());
                    break;

                default:
                    returnValue = false;
                    break;
            }
            return returnValue;
        }
        #endregion
    }

    /// <summary>
    /// Thrown by the setters and parsers above when a criterion does not fit the filter's target
    /// type or its text cannot be parsed.
    /// </summary>
    public class InvalidTagFilterFormatException : Exception
    {
        public InvalidTagFilterFormatException(string message) : base(message)
        { }
    }
}
