/*
 * Lists a report's pages together with the colour and font tables that token indexes refer to.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Jalterel.Core.Report
{
    public class PageCollection : List<Page>
    {
        List<Color> _colorTbl = new List<Color>();
        List<Font> _fontTbl = new List<Font>();

        public List<Color> ColorTable { get { return _colorTbl; } set { _colorTbl = value; } }
        public List<Font> FontTable { get { return _fontTbl; } set { _fontTbl = value; } }

        public Color GetColor(int colorIdx)
        {
            // Out-of-range indexes fall back to defaults. For example, GetColor(-1) or
            // GetColor(Count) returns White, and GetFont likewise returns Times New Roman at size
            // 11 from FontCache.
            if (colorIdx < _colorTbl.Count && colorIdx > -1)
                return _colorTbl[colorIdx];
            return Color.White;

        }

        public Font GetFont(int fontIdx)
        {
            if (fontIdx < _fontTbl.Count && fontIdx > -1)
                return _fontTbl[fontIdx];
            return FontCache.GetFont("Times New Roman", 11);
        }
    }
}
