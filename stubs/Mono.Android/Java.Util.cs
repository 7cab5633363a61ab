// A plain stand-in of the Android API (Mono.Android's Java.Util namespace) for running the app's own code under Mono.
using System;
using System.Globalization;
using Android.Runtime;

namespace Java.Util
{
    [Register("java/util/Timer", DoNotGenerateAcw = true)]
    public class Timer : Java.Lang.Object
    {
        public Timer() { }
        protected Timer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Does nothing in this stub, unlike Java, where it stops the timer and drops its scheduled
        /// tasks.
        /// </summary>
        public void Cancel() { }
    }

    public sealed class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country) { Language = language ?? ""; Country = country ?? ""; }
        public string Language { get; }
        public string Country { get; }
        static Locale defaultLocale;
        /// <summary>The culture's locale until one is set (Locale.setDefault).</summary>
        public static Locale Default { get => defaultLocale ?? FromCulture(CultureInfo.CurrentCulture); set => defaultLocale = value; }
        public static readonly Locale Us = new Locale("en", "US");
        public static readonly Locale English = new Locale("en");
        public static readonly Locale Canada = new Locale("en", "CA");
        public string DisplayName => ToString();
        public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
        static Locale FromCulture(CultureInfo c)
        {
            var parts = c.Name.Split('-');
            return new Locale(parts.Length > 0 && parts[0].Length > 0 ? parts[0] : "en", parts.Length > 1 ? parts[1] : "US");
        }
    }

    public class UUID : Java.Lang.Object
    {
        readonly Guid value;
        UUID(Guid value) { this.value = value; }
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
        public override string ToString() => value.ToString();
    }
}

namespace Java.Util.Regex
{
    public sealed class Pattern : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        public Pattern(string pattern) { regex = new System.Text.RegularExpressions.Regex(pattern); }
        public static Pattern Compile(string regex) => new Pattern(regex);
        public Matcher Matcher(string input) => new Matcher(regex, input);
        public Matcher Matcher(Java.Lang.ICharSequence input) => new Matcher(regex, input?.ToString());
    }

    public sealed class Matcher : Java.Lang.Object
    {
        readonly System.Text.RegularExpressions.Regex regex;
        readonly string input;
        internal Matcher(System.Text.RegularExpressions.Regex regex, string input) { this.regex = regex; this.input = input ?? ""; }
        public bool Matches() { var m = regex.Match(input); return m.Success && m.Index == 0 && m.Length == input.Length; }
        /// <summary>
        /// Each call tests the whole input again, so it never advances past an earlier match,
        /// unlike Java's find, which resumes after the previous match.
        /// </summary>
        public bool Find() => regex.IsMatch(input);
    }
}
