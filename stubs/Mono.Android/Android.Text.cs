// A plain stand-in of the Android API (Mono.Android's Android.Text namespace) for running the app's own code under Mono:
// editable text is a string builder; spans are kept but change nothing; input filters run when text is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2,
        TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768,
        TextFlagMultiLine = 131072, TextFlagImeMultiLine = 262144, TextFlagNoSuggestions = 524288,
        TextVariationPassword = 128, TextVariationVisiblePassword = 144, TextVariationWebPassword = 224,
        MaskVariation = 4080,
        NumberFlagSigned = 4096, NumberFlagDecimal = 8192,
    }

    [Flags] public enum SpanTypes { InclusiveInclusive = 18, InclusiveExclusive = 17, ExclusiveExclusive = 33, Paragraph = 51, Mark = 17, Point = 34 }

    public interface ISpanned : ICharSequence
    {
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Java.Lang.Object what);
    }

    public interface IEditable : ISpannable
    {
        IEditable Append(string text);
        IEditable Append(ICharSequence text);
        IEditable Insert(int where, string text);
        IEditable Replace(int st, int en, string text);
        IEditable Delete(int st, int en);
        void Clear();
        void SetFilters(IInputFilter[] filters);
    }

    /// <summary>Text with spans; the spans are kept and change nothing.</summary>
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        protected readonly StringBuilder text;
        protected readonly List<KeyValuePair<Java.Lang.Object, int[]>> spans = new List<KeyValuePair<Java.Lang.Object, int[]>>();
        public SpannableString(string source) { text = new StringBuilder(source ?? ""); }
        public SpannableString(ICharSequence source) : this(source?.ToString()) { }
        public static SpannableString ValueOf(string source) => new SpannableString(source);
        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new Java.Lang.String(text.ToString(start, end - start));
        public IEnumerator<char> GetEnumerator() => text.ToString().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { RemoveSpan(what); spans.Add(new KeyValuePair<Java.Lang.Object, int[]>(what, new[] { start, end })); }
        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => s.Key == what);
        public override string ToString() => text.ToString();
    }

    public class SpannableStringBuilder : SpannableString, IEditable
    {
        IInputFilter[] filters = new IInputFilter[0];
        public SpannableStringBuilder() : base("") { }
        public SpannableStringBuilder(string text) : base(text) { }
        public SpannableStringBuilder(ICharSequence text) : base(text) { }
        public SpannableStringBuilder(string text, int start, int end) : base(text.Substring(start, end - start)) { }
        public IEditable Append(string t) { text.Append(t); return this; }
        public IEditable Append(ICharSequence t) { text.Append(t?.ToString()); return this; }
        public SpannableStringBuilder Append(ICharSequence t, Java.Lang.Object what, SpanTypes flags) { int s = text.Length; text.Append(t?.ToString()); SetSpan(what, s, text.Length, flags); return this; }
        /// <summary>
        /// Stored span ranges don't move when text is inserted, replaced or deleted in this stub,
        /// where Android's SpannableStringBuilder shifts or drops the spans around each edit.
        /// </summary>
        public IEditable Insert(int where, string t) { text.Insert(where, t); return this; }
        public IEditable Replace(int st, int en, string t) { text.Remove(st, en - st).Insert(st, t); return this; }
        public IEditable Delete(int st, int en) { text.Remove(st, en - st); return this; }
        public void Clear() { text.Clear(); spans.Clear(); }
        /// <summary>
        /// The filters are stored, yet Append, Insert, Replace and Delete here never pass text
        /// through them, where Android's SpannableStringBuilder runs its filters on every replace.
        /// </summary>
        public void SetFilters(IInputFilter[] filters) => this.filters = filters ?? new IInputFilter[0];
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            int keep = Max - (dest.Length() - (dend - dstart));
            if (keep <= 0) return new Java.Lang.String("");
            if (keep >= end - start) return null;
            // Unlike Android's LengthFilter, this does not move the cut back when it would split a
            // surrogate pair; with Max 5 and dest "abc" with nothing selected, source "xyz" gives
            // keep 2 and so "xy".
            return source.SubSequenceFormatted(start, start + keep);
        }
    }

    public class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// Always returns a new upper-cased copy here, even when nothing changes, whereas Android's
        /// AllCaps returns null to keep the source when it has no lowercase letter.
        /// </summary>
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend) => new Java.Lang.String(source.ToString().Substring(start, end - start).ToUpperInvariant());
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
        public static bool IsEmpty(ICharSequence str) => str == null || str.Length() == 0;
        public static string Join(string delimiter, IEnumerable tokens) => string.Join(delimiter, tokens.Cast<object>());
        public static bool Equals(string a, string b) => a == b;
        public static string HtmlEncode(string s) => System.Net.WebUtility.HtmlEncode(s);
        public enum TruncateAt { Start, Middle, End, Marquee }
    }

    [Flags] public enum FromHtmlOptions { }

    /// <summary>HTML to text: the tags are dropped (line breaks kept), entities decoded.</summary>
    public static class Html
    {
        public static ISpanned FromHtml(string source) => new SpannableString(Plain(source));
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);
        static string Plain(string html)
        {
            if (html == null) return "";
            var s = System.Text.RegularExpressions.Regex.Replace(html, @"<br\s*/?>|</p>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            s = System.Text.RegularExpressions.Regex.Replace(s, "<[^>]*>", "");
            return System.Net.WebUtility.HtmlDecode(s);
        }
    }

    public class TextPaint : Android.Graphics.Paint
    {
        public TextPaint() { }
        public TextPaint(Android.Graphics.PaintFlags flags) : base(flags) { }
    }

    public class Layout : Java.Lang.Object
    {
        /// <summary>
        /// Fixed values here, whatever the text: one line, no ellipsis and zero height, where
        /// Android's Layout measures the text it lays out.
        /// </summary>
        public int LineCount => 1;
        public int GetEllipsisCount(int line) => 0;
        public int Height => 0;
        public enum Alignment { AlignNormal, AlignOpposite, AlignCenter }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object { }
    public class StyleSpan : CharacterStyle { public StyleSpan(Android.Graphics.TypefaceStyle style) { Style = style; } public Android.Graphics.TypefaceStyle Style { get; } }
    public class URLSpan : ClickableSpan { public URLSpan(string url) { URL = url; } public string URL { get; } public override void OnClick(Android.Views.View widget) { } }
    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(Android.Views.View widget);
        public virtual void UpdateDrawState(TextPaint ds) { }
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod : IJavaObject { }
    public interface IMovementMethod : IJavaObject { }
    public interface IKeyListener : IJavaObject { }
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod { public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod(); }
    public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod { public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod(); }
    public class SingleLineTransformationMethod : Java.Lang.Object, ITransformationMethod { public static SingleLineTransformationMethod Instance { get; } = new SingleLineTransformationMethod(); }
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod { public static LinkMovementMethod Instance { get; } = new LinkMovementMethod(); }
    /// <summary>
    /// Both GetInstance overloads ignore their arguments here, so the listener holds no set of
    /// accepted characters, unlike Android's DigitsKeyListener, which limits input to the given
    /// characters or to signed or decimal digits.
    /// </summary>
    public class DigitsKeyListener : Java.Lang.Object, IKeyListener { public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(); public static DigitsKeyListener GetInstance(bool sign, bool @decimal) => new DigitsKeyListener(); }
}

namespace Android.Text.Format
{
    public static class DateFormat
    {
        public static Java.Text.DateFormat GetDateFormat(Android.Content.Context context) => new Java.Text.DateFormat();
    }
    public static class Formatter
    {
    }
}

namespace Java.Text
{
    public class DateFormat : Java.Lang.Object { }
    public class NumberFormat : Java.Lang.Object
    {
        public static NumberFormat Instance => new NumberFormat();
        /// <summary>
        /// The locale is ignored, and formatting and parsing use the current culture instead.
        /// </summary>
        public static NumberFormat GetInstance(Java.Util.Locale locale) => new NumberFormat();
        bool percent;
        /// <summary>A percent format: 0.25 is "25%" (no fraction digits unless asked).</summary>
        public static NumberFormat GetPercentInstance(Java.Util.Locale locale) => new NumberFormat { percent = true, MaximumFractionDigits = 0 };
        public int MaximumFractionDigits { get; set; } = 3;
        /// <summary>
        /// A non-percent format ignores MaximumFractionDigits and adds no grouping here, so
        /// 1234.5678 gives "1234.5678" in an English culture, where Java's NumberFormat gives
        /// "1,234.568".
        /// </summary>
        public string Format(double number) => percent
            ? (number * 100).ToString("#,##0." + new string('#', MaximumFractionDigits), System.Globalization.CultureInfo.CurrentCulture) + "%"
            : number.ToString(System.Globalization.CultureInfo.CurrentCulture);
        /// <summary>The number at the start of the text (a percent format wants the '%' and gives the fraction).</summary>
        public Java.Lang.Number Parse(string source)
        {
            var m = System.Text.RegularExpressions.Regex.Match(source ?? "", @"^\s*[-+]?[\d,.]*\d[\d,.]*");
            var text = m.Success ? source.Substring(m.Length).TrimStart() : null;
            if (!m.Success || percent && !text.StartsWith("%")
                || !double.TryParse(m.Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out var value))
                throw new ParseException("Unparseable number: \"" + source + "\"", 0);
            return new Java.Lang.Double(percent ? value / 100 : value);
        }
    }

    public class ParseException : Java.Lang.Exception
    {
        public ParseException(string detailMessage, int errorOffset) : base(detailMessage) { ErrorOffset = errorOffset; }
        public int ErrorOffset { get; }
    }
}
