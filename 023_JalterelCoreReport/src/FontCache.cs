/*
 * Process-wide caches of fonts for report output. GDI+ Font objects are kept under lowercased keys
 * of increasing detail: name and size, then style, then unit, char set and vertical flag. Each
 * newly created font is also stored under the fuller keys of its own settings, so later, more
 * detailed lookups return the same instance. iTextSharp fonts for PDF output are cached separately
 * by name, size, style and colour, after the system font folder is registered once. All state is
 * static and shared by every caller.
 */
using iTextSharp.text.pdf;
using System;
using System.Drawing;
using System.Drawing.Text;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Report
{
    public class FontCache
    {
        public const string TIMES_NEW_ROMAN = "Times New Roman";
        public const string SANS_SERIF = "San Serif";
        public const string TAHOMA = "Tahoma";
        public const string WINGDINGS = "wingdings";
        public const string MICROSOFT_SANS_SERIF = "Microsoft Sans Serif";
        public const string COURIER_NEW = "Courier New";

        /// <summary>
        /// Set after the first GetITextFont call registers the system font directory with
        /// iTextSharp, so registration happens once per process.
        /// </summary>
        static bool RegisteredFonts;
        /// <summary>
        /// One CachedFont may sit under several keys, and the Font it wraps is the instance handed
        /// to every caller with a matching key.
        /// </summary>
        static readonly SysSortedList<string, CachedFont> _cache = new SysSortedList<string, CachedFont>();
        /// <summary>
        /// Keyed by GetITextFontString, so the same GDI font in two colours gives two entries.
        /// </summary>
        static readonly SysSortedList<string, iTextSharp.text.Font> _iTextCache = new SysSortedList<string, iTextSharp.text.Font>();

        public sealed class CachedFont : IDisposable
        {
            public readonly string _fontName;
            public readonly Font _font;
            /// <summary>
            /// Holds font.Name of the wrapped Font, which GetFontString returns; _fontName holds
            /// the name passed to the constructor.
            /// </summary>
            public readonly string _fontStrings;

            public CachedFont(Font font, string name)
            {
                string infoString = font.Name;
                _fontName = name;
                _font = font;
                _fontStrings = infoString;
            }

            public void Dispose()
            {
                if (_font != null)
                {
                    _font.Dispose();
                }
            }
        }

        /// <summary>
        /// Keys are lowercased, so names differing only in case share an entry; size is formatted
        /// with the current culture, so 8.5 reads 8,5 under a comma-decimal culture. Example:
        /// Tahoma, 9, Bold, Point, 1, false gives tahoma|9|bold|point|1|false.
        /// </summary>
        private static string GetCacheKey(string name, float size, FontStyle style, GraphicsUnit unit, byte gdiCharSet,
            bool gdiVerticalFont)
        {
            return string
                .Format(
                    "{0}|{1}|{2}|{3}|{4}|{5}",
                    name, size,
                    style, unit, gdiCharSet, gdiVerticalFont)
                .ToLower();
        }

        private static string GetCacheKey(string name, float size, FontStyle style)
        {
            return string.Format("{0}|{1}|{2}", name, size, style).ToLower();
        }

        private static string GetCacheKey(string name, float size)
        {
            return string.Format("{0}|{1}", name, size).ToLower();
        }

        /// <summary>
        /// Finds the wrapper by reference identity with a linear scan of all cached values; an
        /// unknown font is wrapped and stored under its full key unless that key is already taken,
        /// in which case the new wrapper is returned but not kept.
        /// </summary>
        private static CachedFont GetCachedFont(Font font)
        {
            foreach (var f in _cache.Values)
            {
                if (f._font == font)
                    return f;
            }
            var r = new CachedFont(font, font.Name);
            var key = GetCacheKey(font.Name, font.Size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
            _cache.AddIfNotExists(key, r);
            return r;
        }

        /// <summary>
        /// Combines the TextStyle flags; for example bold and italic give Bold | Italic, and none
        /// gives Regular.
        /// </summary>
        public static FontStyle GetFontStyleFromTextStyle(TextStyle ts)
        {
            FontStyle fontStyle = FontStyle.Regular;
            if (ts.Bold) fontStyle |= FontStyle.Bold;
            if (ts.Underline) fontStyle |= FontStyle.Underline;
            if (ts.Italic) fontStyle |= FontStyle.Italic;
            return fontStyle;
        }

        /// <summary>
        /// Exact-key lookup; on a miss a new Font is created and added under the full key only.
        /// </summary>
        public static Font GetFont(string name, float size, FontStyle style, GraphicsUnit unit, byte gdiCharSet,
            bool gdiVerticalFont)
        {
            var cacheKey = GetCacheKey(name, size, style, unit, gdiCharSet, gdiVerticalFont);
            CachedFont font;
            if (_cache.TryGetValue(cacheKey, out font))
            {
                return font._font;
            }
            var importedFont = new Font(name, size, style, unit, gdiCharSet, gdiVerticalFont);
            _cache.Add(cacheKey, new CachedFont(importedFont, name));
            return importedFont;
        }

        /// <summary>
        /// On a miss the new font is stored under the name-size-style key and under its full key,
        /// unless another font already holds the full key, in which case the earlier entry stays
        /// there.
        /// </summary>
        public static Font GetFont(string name, float size, FontStyle style)
        {
            var cacheKey = GetCacheKey(name, size, style);
            if (_cache.TryGetValue(cacheKey, out CachedFont font))
            {
                return font._font;
            }
            var importedFont = new Font(name, size, style);
            var cachedFont = new CachedFont(importedFont, name);
            _cache.Add(cacheKey, cachedFont);
            cacheKey = GetCacheKey(name, size, style, importedFont.Unit, importedFont.GdiCharSet, importedFont.GdiVerticalFont);
            _cache.AddIfNotExists(cacheKey, cachedFont);
            return importedFont;
        }

        /// <summary>
        /// Example: GetFont with Tahoma and 9 on a miss stores the new font under tahoma|9, under
        /// that key plus its style, and under the full key from its unit, char set and vertical
        /// flag, the last two only where still free.
        /// </summary>
        public static Font GetFont(string name, float size)
        {
            var cacheKey = GetCacheKey(name, size);
            if (_cache.TryGetValue(cacheKey, out CachedFont font))
            {
                return font._font;
            }
            var importedFont = new Font(name, size);
            var cachedFont = new CachedFont(importedFont, name);
            _cache.Add(cacheKey, cachedFont);
            cacheKey = GetCacheKey(name, size, importedFont.Style);
            _cache.AddIfNotExists(cacheKey, cachedFont);
            cacheKey = GetCacheKey(name, size, importedFont.Style, importedFont.Unit, importedFont.GdiCharSet, importedFont.GdiVerticalFont);
            _cache.AddIfNotExists(cacheKey, cachedFont);
            return importedFont;
        }

        /// <summary>
        /// Returns the Name of the wrapped font, wrapping and caching the font first when it is not
        /// yet known.
        /// </summary>
        public static string GetFontString(Font font)
        {
            return GetCachedFont(font)._fontStrings;
        }

        /// <summary>
        /// Maps common font names to the built-in iTextSharp base fonts and loads any other name
        /// through FontFactory with CP1252 encoding and embedding on; the point size comes from
        /// SizeInPoints while the cache key uses Size.
        /// </summary>
        public static iTextSharp.text.Font GetITextFont(Font font, System.Drawing.Color c)
        {
            if (!RegisteredFonts)
            {
                iTextSharp.text.FontFactory.RegisterDirectory(SysPaths.GetSystemPath(SysPaths.SystemFolderEnum.Fonts));
                RegisteredFonts = true;
            }
            // The key leaves out the colour's alpha, so colours differing only in transparency
            // share one entry.
            var key = GetITextFontString(font, c);
            iTextSharp.text.Font result;
            if (_iTextCache.TryGetValue(key, out result))
            {
                return result;
            }
            string fontName = font.Name;
            float pt = font.SizeInPoints;
            // Matching is case-sensitive: Arial, Helvetica and Microsoft Sans Serif map to
            // Helvetica, Courier New and Courier to Courier, and only the two listed ZapfDingbats
            // spellings to ZapfDingbats.
            switch (fontName)
            {
                case COURIER_NEW:
                case "Courier":
                    result = new iTextSharp.text.Font(iTextSharp.text.Font.COURIER, pt, GetITextFontStyle(font),
                                                      new iTextSharp.text.BaseColor(c.R, c.G, c.B));
                    break;
                case "Arial":
                case "Helvetica":
                case MICROSOFT_SANS_SERIF:
                    result = new iTextSharp.text.Font(iTextSharp.text.Font.HELVETICA, pt, GetITextFontStyle(font),
                                                      new iTextSharp.text.BaseColor(c.R, c.G, c.B));
                    break;
                case TIMES_NEW_ROMAN:
                    result = new iTextSharp.text.Font(iTextSharp.text.Font.TIMES_ROMAN, pt, GetITextFontStyle(font),
                                                      new iTextSharp.text.BaseColor(c.R, c.G, c.B));
                    break;
                case "Symbol":
                    result = new iTextSharp.text.Font(iTextSharp.text.Font.SYMBOL, pt, GetITextFontStyle(font),
                                                      new iTextSharp.text.BaseColor(c.R, c.G, c.B));
                    break;
                case "ZapfDingBats":
                case "ZapfDingbats":
                    result = new iTextSharp.text.Font(iTextSharp.text.Font.ZAPFDINGBATS, pt, GetITextFontStyle(font),
                                                      new iTextSharp.text.BaseColor(c.R, c.G, c.B));
                    break;
                default:
                    result = iTextSharp.text.FontFactory.GetFont(fontName, BaseFont.CP1252, true, pt, GetITextFontStyle(font),
                                                 new iTextSharp.text.BaseColor(c.R, c.G, c.B));
                    break;
            }
            _iTextCache.Add(key, result);
            return result;
        }

        private static string GetITextFontString(Font f, System.Drawing.Color c)
        {
            return string.Format("{0}|{1}|{2}|{3}|{4}|{5}", f.Name, f.Size, GetITextFontStyle(f), c.R, c.G, c.B);
        }

        /// <summary>
        /// Builds an iTextSharp style bitmask; for example a bold, struck-out font gives BOLD |
        /// STRIKETHRU, and a regular font gives 0.
        /// </summary>
        private static int GetITextFontStyle(Font font)
        {
            int result = 0;
            if (font.Bold) result |= iTextSharp.text.Font.BOLD;
            if (font.Underline) result |= iTextSharp.text.Font.UNDERLINE;
            if (font.Italic) result |= iTextSharp.text.Font.ITALIC;
            if (font.Strikeout) result |= iTextSharp.text.Font.STRIKETHRU;
            return result;
        }
    }
}
