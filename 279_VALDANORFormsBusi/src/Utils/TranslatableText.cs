using Claims.Services.FormBuilder.Data;
using System.Linq;

namespace VALDANOR.Forms.Busi.Utils
{
    /// <summary>
    /// A template text with one translation per culture code.
    /// </summary>
    public class TranslatableText
    {
        private readonly TranslatableTextDTO _text;

        public TranslatableText(TranslatableTextDTO text)
        {
            _text = text;
        }

        /// <summary>The stored translations by culture code (null when there are none).</summary>
        public System.Collections.Generic.Dictionary<string, string> Translations => _text?.Translations;

        /// <summary>
        /// The translation for cultureCode, else the first stored one, else an empty string.
        /// </summary>
        public string Render(string cultureCode)
        {
            var translations = _text?.Translations;
            if (translations == null || translations.Count == 0)
            {
                return string.Empty;
            }

            string text;
            if (cultureCode != null && translations.TryGetValue(cultureCode, out text))
            {
                return text;
            }

            return translations.Values.First();
        }
    }
}
