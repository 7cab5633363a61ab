using System;
using Android.Text;
using Android.Text.Style;
using Android.Views;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// Allows you to define a clickable span for a spannable string. Typically used with TextView.
    /// </summary>
    /// <example>
    ///     <code language="cs">
    ///     // Create a span with a click action.
    ///     SpannableString span = new SpannableString("Sample link.");
    ///     ActionClickableSpan.AddSpanToText(span, "Sample",
    ///         () => Toast.MakeText(textView.Context, "Sample link clicked.", ToastLength.Long).Show());
    ///
    ///     // Assign the span to a text view and make it clickable.
    ///     textView.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
    ///     textView.TextFormatted = span;
    ///     </code>
    /// </example>
    public class ActionClickableSpan : ClickableSpan
    {
        private readonly Action _onClick;

        /// <summary>
        /// Protected, so spans are made only through AddSpanToText.
        /// </summary>
        protected ActionClickableSpan(Action onClick)
        {
            _onClick = onClick;
        }

        public override void OnClick(View widget)
        {
            _onClick?.Invoke();
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            base.UpdateDrawState(ds);
            // Keeps the link colour from the base draw state but removes the underline.
            ds.UnderlineText = false;
        }

        public static void AddSpanToText(SpannableString fullText, string subString, Action onClick)
        {
            var clickableSpan = new ActionClickableSpan(onClick);

            // Ordinal match, first occurrence only. If subString is absent, IndexOf gives -1 and
            // no span is added.
            var spanStart = fullText.ToString().IndexOf(subString, StringComparison.Ordinal);
            if (spanStart < 0)
            {
                return;
            }
            fullText.SetSpan(
                clickableSpan,
                spanStart,
                spanStart + subString.Length,
                SpanTypes.ExclusiveExclusive);
        }
    }
}
