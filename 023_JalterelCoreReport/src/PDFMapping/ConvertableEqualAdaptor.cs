/*
 * Extends StringTemplate property lookup on plain values so templates can convert them, do integer
 * arithmetic and evaluate comparisons. GetProperty first tries IntOps, then culture-aware
 * IConvertible conversions. After those come comparison and sum branches, which fire only when the
 * lookup happens inside one of the small helper templates that the static Add methods import into
 * a template group. Such a helper has a body like $a.Equals$, so calling checkBoxIfEqual(x, y)
 * looks up a property on x while the current frame is the helper, and the branch then reads all of
 * the helper's attributes. Any name not handled here falls through to the base ObjectModelAdaptor.
 */
using System;
using System.Text.RegularExpressions;
using Antlr4.StringTemplate;
using Antlr4.StringTemplate.Misc;
using Jalterel.Core.Project.Accumulation;

namespace Jalterel.Core.Report.PDFMapping
{
    public class ConvertableEqualAdaptor : ObjectModelAdaptor
    {
        private const string checkBoxIfEqualTemplateName = "checkBoxIfEqual";
        /// <summary>
        /// StringTemplate gives templates in a group fully qualified names that start with a slash,
        /// so this is what frame.Template.Name holds while a helper body runs. The branches compare
        /// against these names so that Equals and the other operator names act as operators only
        /// inside the helpers.
        /// </summary>
        private const string checkBoxIfEqualFrameTemplateName = "/" + checkBoxIfEqualTemplateName;
        public const string EqualFuncName = "Equals";

        private const string checkBoxIfNotEqualTemplateName = "checkBoxIfNotEqual";
        private const string checkBoxIfNotEqualFrameTemplateName = "/" + checkBoxIfNotEqualTemplateName;
        public const string NotEqualFuncName = "NotEquals";

        private const string IsGreaterThanTemplateName = "isGreaterThan";
        private const string IsGreaterThanFrameTemplateName = "/" + IsGreaterThanTemplateName;
        private const string GreaterThanFuncName = "GreaterThan";

        private const string IsGreaterThanOrEqualTemplateName = "isGreaterThanOrEqual";
        private const string IsGreaterThanOrEqualFrameTemplateName = "/" + IsGreaterThanOrEqualTemplateName;
        private const string GreaterThanOrEqualFuncName = "GreaterThanOrEqual";

        private const string IsLessThanTemplateName = "isLessThan";
        private const string IsLessThanFrameTemplateName = "/" + IsLessThanTemplateName;
        private const string LessThanFuncName = "LessThan";

        private const string IsLessThanOrEqualTemplateName = "isLessThanOrEqual";
        private const string IsLessThanOrEqualFrameTemplateName = "/" + IsLessThanOrEqualTemplateName;
        private const string LessThanOrEqualFuncName = "LessThanOrEqual";

        private const string plusTemplateName = "Add";
        private const string plusFrameTemplateName = "/" + plusTemplateName;
        private const string plusFuncName = "plus";

        /// <summary>
        /// The patterns are not anchored and match case-insensitively, so any name containing, say,
        /// minus followed by digits qualifies, such as Minus5 or xminus5y. Digits are required, so
        /// the bare name plus used by the Add helper does not match plusPattern.
        /// </summary>
        private const string minusPattern = @"minus([0-9]+)";
        private const string plusPattern = @"plus([0-9]+)";
        private const string timesPattern = @"times([0-9]+)";
        private const string dividePattern = @"divide([0-9]+)";

        /// <summary>
        /// Supplies the culture for every IConvertible conversion and for the Add sum, so a string
        /// such as "1,5" is read as 1.5 under a decimal-comma culture.
        /// </summary>
        private Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo _currentCultureInfo;

        public ConvertableEqualAdaptor(Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo currentCultureInfo)
        {
            _currentCultureInfo = currentCultureInfo;
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins: integer arithmetic, then
        /// conversions, then the helper-template operators, then the base lookup. Exceptions from
        /// the IConvertible calls, such as ToInt32 on a non-numeric string, are not caught here.
        /// </summary>
        public override object GetProperty(Antlr4.StringTemplate.Interpreter interpreter, TemplateFrame frame, object o, object property, string propertyName)
        {
            var convertableObject = o as IConvertible;

            if (convertableObject != null)
            {
                int newVal;
                // Only boxed int values take part; for example 12 with property minus5 returns 7.
                if (IntOps(o, propertyName, out newVal))
                {
                    return newVal;
                }
                // Converts to bool and then to 1 or 0, so a nonzero number such as 2 gives 1 and
                // the string "False" gives 0.
                if(propertyName == "ToBooleanInt")
                {
                    return Convert.ToInt32(convertableObject.ToBoolean(_currentCultureInfo.CurrentCulture), _currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "GetInchesString")
                {
                    return FloodFormUtils.GetInchesString(convertableObject.ToDouble(_currentCultureInfo.CurrentCulture));
                }
                if (propertyName == "ToBoolean")
                {
                    return convertableObject.ToBoolean(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToByte")
                {
                    return convertableObject.ToByte(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToChar")
                {
                    return convertableObject.ToChar(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToDateTime")
                {
                    return convertableObject.ToDateTime(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToDouble")
                {
                    return convertableObject.ToDouble(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToInt16")
                {
                    return convertableObject.ToInt16(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToInt32" || propertyName == "ToInt")
                {
                    return convertableObject.ToInt32(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToInt64")
                {
                    return convertableObject.ToInt64(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToSByte")
                {
                    return convertableObject.ToSByte(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToSingle")
                {
                    return convertableObject.ToSingle(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToString")
                {
                    return convertableObject.ToString(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToUInt16")
                {
                    return convertableObject.ToUInt16(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToUInt32")
                {
                    return convertableObject.ToUInt32(_currentCultureInfo.CurrentCulture);
                }
                if (propertyName == "ToUInt64")
                {
                    return convertableObject.ToUInt64(_currentCultureInfo.CurrentCulture);
                }
                // Not is honoured only for bool values; on any other convertible type the name
                // falls through to the later branches and, failing those, to the base lookup.
                if ((convertableObject is bool) && propertyName == "Not")
                {
                    return !(bool)convertableObject;
                }
            }

            // Null when o is not IComparable; the equality branches then fall back to reference
            // identity and the ordering branches return "0".
            var comparableObject = o as IComparable;

            // Gives "1" only when a equals every attribute of the helper. Since a compares equal
            // to itself, with arguments a and b this reduces to a equal to b. For example
            // checkBoxIfEqual(3, 3) gives "1", and checkBoxIfEqual(3, "3") gives "0" because the
            // mixed-type comparison throws and IsUnequal counts it as unequal.
            if (propertyName == ConvertableEqualAdaptor.EqualFuncName && frame.Template.Name == ConvertableEqualAdaptor.checkBoxIfEqualFrameTemplateName)
            {
                var dict = frame.Template.GetAttributes();
                if (comparableObject != null)
                {
                    foreach (var attribute in dict.Values)
                    {
                        if (IsUnequal(comparableObject, attribute))
                        {
                            return "0";
                        }
                    }
                    return "1";
                }

                // Without IComparable, equality is reference identity, so two separately created
                // values with the same content count as different.
                foreach (var attribute in dict.Values)
                {
                    if (o != attribute)
                    {
                        return "0";
                    }
                }
                return "1";
            }

            // Mirror of the Equals branch with the outputs swapped: "1" as soon as any attribute
            // differs from a, "0" when all match.
            if (propertyName == ConvertableEqualAdaptor.NotEqualFuncName && frame.Template.Name == ConvertableEqualAdaptor.checkBoxIfNotEqualFrameTemplateName)
            {
                var dict = frame.Template.GetAttributes();
                if (comparableObject != null)
                {
                    foreach (var attribute in dict.Values)
                    {
                        if (IsUnequal(comparableObject, attribute))
                        {
                            return "1";
                        }
                    }
                    return "0";
                }

                foreach (var attribute in dict.Values)
                {
                    if (o != attribute)
                    {
                        return "1";
                    }
                }
                return "0";
            }

            // The loop skips the attribute that is the very same object as a, because a compared
            // with itself gives 0 and would otherwise force "0". Every other attribute must be
            // strictly smaller: a = 5, b = 3 gives "1", while b = 5 or b = 7 gives "0". A
            // CompareTo against another type is not caught in this branch.
            if (propertyName == ConvertableEqualAdaptor.GreaterThanFuncName && frame.Template.Name == ConvertableEqualAdaptor.IsGreaterThanFrameTemplateName)
            {
                var dict = frame.Template.GetAttributes();

                if (comparableObject == null)
                {
                    return "0";
                }

                foreach (var attribute in dict.Values)
                {
                    if (comparableObject == attribute) continue;
                    if (comparableObject.CompareTo(attribute) <= 0)
                    {
                        return "0";
                    }
                }

                return "1";
            }

            // No self-skip is needed here, since a compared with itself gives 0 and passes the
            // not-less-than test; a = 5, b = 5 gives "1", and b = 6 gives "0".
            if (propertyName == ConvertableEqualAdaptor.GreaterThanOrEqualFuncName && frame.Template.Name == ConvertableEqualAdaptor.IsGreaterThanOrEqualFrameTemplateName)
            {
                var dict = frame.Template.GetAttributes();

                if (comparableObject == null)
                {
                    return "0";
                }

                foreach (var attribute in dict.Values)
                {
                    if (comparableObject.CompareTo(attribute) < 0)
                    {
                        return "0";
                    }
                }

                return "1";
            }

            // Same shape as GreaterThan with the direction reversed: every attribute other than a
            // itself must be strictly greater, so a = 3, b = 5 gives "1".
            if (propertyName == ConvertableEqualAdaptor.LessThanFuncName && frame.Template.Name == ConvertableEqualAdaptor.IsLessThanFrameTemplateName)
            {
                var dict = frame.Template.GetAttributes();

                if (comparableObject == null)
                {
                    return "0";
                }

                foreach (var attribute in dict.Values)
                {
                    if (comparableObject == attribute) continue;
                    if (comparableObject.CompareTo(attribute) >= 0)
                    {
                        return "0";
                    }
                }

                return "1";
            }

            // As with GreaterThanOrEqual, a itself needs no skip; a = 5, b = 5 gives "1", and b =
            // 4 gives "0".
            if (propertyName == ConvertableEqualAdaptor.LessThanOrEqualFuncName && frame.Template.Name == ConvertableEqualAdaptor.IsLessThanOrEqualFrameTemplateName)
            {
                var dict = frame.Template.GetAttributes();

                if (comparableObject == null)
                {
                    return "0";
                }

                foreach (var attribute in dict.Values)
                {
                    if (comparableObject.CompareTo(attribute) > 0)
                    {
                        return "0";
                    }
                }

                return "1";
            }

            // Reached because the Add helper looks up plus with no digits, which IntOps rejects.
            // Each IConvertible attribute is added as a double in the configured culture, while
            // null or non-convertible attributes are left out of the sum.
            if (propertyName == ConvertableEqualAdaptor.plusFuncName && frame.Template.Name == ConvertableEqualAdaptor.plusFrameTemplateName)
            {
                var dict = frame.Template.GetAttributes();

                double sum = 0.0;

                foreach (var attribute in dict.Values)
                {
                    var attrConvertableObject = attribute as IConvertible;
                    if (attrConvertableObject != null)
                    {
                        var value = attrConvertableObject.ToDouble(_currentCultureInfo.CurrentCulture);
                        sum += value;
                    }
                }

                // Whole sums come back as int so they render without a fraction: 2 + 3.0 gives int
                // 5. By contrast, 2 + 0.5 stays the double 2.5.
                var intSum = (int)sum;
                if (intSum == sum)
                {
                    return intSum;
                }
                return sum;
            }

            return base.GetProperty(interpreter, frame, o, property, propertyName);
        }

        /// <summary>
        /// True when the two values compare as different. CompareTo on mixed types, for example
        /// int against string, throws; such values count as unequal.
        /// </summary>
        private static bool IsUnequal(IComparable comparableObject, object attribute)
        {
            try
            {
                return comparableObject.CompareTo(attribute) != 0;
            }
            catch (ArgumentException)
            {
                return true;
            }
        }

        /// <summary>
        /// Applies the first matching operation in the order minus, plus, times, divide, so a name
        /// such as minus2times3 only subtracts. Integer division truncates, so 7 with divide2 gives
        /// 3. If the digits do not fit an int, TryParse fails and the later patterns are still
        /// tried. newVal is 0 whenever the method returns false.
        /// </summary>
        public static bool IntOps(object o, string propertyName, out int newVal)
        {
            // The as int? test succeeds only for a boxed int, so long, double or string values
            // never take part, even when they hold whole numbers.
            int? convertableObject = o as int?;

            newVal = 0;

            if (convertableObject != null && convertableObject.HasValue)
            {
                int result;

                if (Regex.IsMatch(propertyName, minusPattern, RegexOptions.IgnoreCase))
                {
                    if (int.TryParse(Regex.Match(propertyName, minusPattern, RegexOptions.IgnoreCase).Groups[1].Value, out result))
                    {
                        newVal = convertableObject.Value - result;
                        return true;
                    }
                }

                if (Regex.IsMatch(propertyName, plusPattern, RegexOptions.IgnoreCase))
                {
                    if (int.TryParse(Regex.Match(propertyName, plusPattern, RegexOptions.IgnoreCase).Groups[1].Value, out result))
                    {
                        newVal = convertableObject.Value + result;
                        return true;
                    }
                }

                if (Regex.IsMatch(propertyName, timesPattern, RegexOptions.IgnoreCase))
                {
                    if (int.TryParse(Regex.Match(propertyName, timesPattern, RegexOptions.IgnoreCase).Groups[1].Value, out result))
                    {
                        newVal = convertableObject.Value * result;
                        return true;
                    }
                }

                if (Regex.IsMatch(propertyName, dividePattern, RegexOptions.IgnoreCase))
                {
                    if (int.TryParse(Regex.Match(propertyName, dividePattern, RegexOptions.IgnoreCase).Groups[1].Value, out result))
                    {
                        newVal = convertableObject.Value / result;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Registers a new adaptor for IComparable values in the template's group and imports
        /// checkBoxIfEqual. Its body $a.Equals$ routes the lookup back into GetProperty with that
        /// helper as the frame. The &lt;% %&gt; form makes the helper ignore newlines, so its
        /// output is just the 0 or 1.
        /// </summary>
        public static void AddEqualFunc(Template template, Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo currentCultureInfo)
        {
            var equalFuncTemplateString = checkBoxIfEqualTemplateName + string.Format(@"(a,b)::=<%$a.{0}$%>", EqualFuncName);
            var equalTemplateGroup = new TemplateGroupString("equalFunc", equalFuncTemplateString, '$', '$');

            template.Group.RegisterModelAdaptor(typeof(IComparable), new ConvertableEqualAdaptor(currentCultureInfo));
            template.Group.ImportTemplates(equalTemplateGroup);
        }

        /// <summary>
        /// Same pattern for the Add helper, but the adaptor is registered for IConvertible, so the
        /// sum branch is reached when the first argument is convertible.
        /// </summary>
        public static void AddPlusFunc(Template template, Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo currentCultureInfo)
        {
            var equalFuncTemplateString = plusTemplateName + string.Format(@"(a,b)::=<%$a.{0}$%>", plusFuncName);
            var equalTemplateGroup = new TemplateGroupString("plusFunc", equalFuncTemplateString, '$', '$');

            template.Group.RegisterModelAdaptor(typeof(IConvertible), new ConvertableEqualAdaptor(currentCultureInfo));
            template.Group.ImportTemplates(equalTemplateGroup);
        }

        /// <summary>
        /// Imports both checkBoxIfEqual and checkBoxIfNotEqual, with a single adaptor registration
        /// for IComparable.
        /// </summary>
        public static void AddConvertableEqualAdaptor(Template template, Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo currentCultureInfo)
        {
            var equalFuncTemplateString = checkBoxIfEqualTemplateName + string.Format(@"(a,b)::=<%$a.{0}$%>", EqualFuncName);
            var equalTemplateGroup = new TemplateGroupString("equalFunc", equalFuncTemplateString, '$', '$');

            var notEqualFuncTemplateString = checkBoxIfNotEqualTemplateName + string.Format(@"(a,b)::=<%$a.{0}$%>", NotEqualFuncName);
            var notEqualTemplateGroup = new TemplateGroupString("notEqualFunc", notEqualFuncTemplateString, '$', '$');

            template.Group.RegisterModelAdaptor(typeof(IComparable), new ConvertableEqualAdaptor(currentCultureInfo));
            template.Group.ImportTemplates(equalTemplateGroup);
            template.Group.ImportTemplates(notEqualTemplateGroup);
        }
    }
}
