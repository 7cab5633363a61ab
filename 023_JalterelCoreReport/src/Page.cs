/*
 * Holds what one printed page carries: the print objects (TokenPO) to draw, in order, plus the
 * distinct top-section descriptions, the table-of-contents entries, the orientation, the watermark
 * and a body-token flag. Report-model tokens arrive through AddToken, where the static
 * GetPrintObject picks the print-object class from the token's data path or its TokenType.
 * Renderers then read Tokens or GetTokenArray.
 */
using System.Collections.Generic;
using System.Drawing;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
    public class Page
    
    {
        private List<TokenPO> _tokens = new List<TokenPO>();
        private List<string> _topSections = new List<string>();
        private List<string> _tableOfContents = new List<string>();
        private bool _isLandscape = false;
        private WaterMarkTokenPO _watermark = null;
        private bool _hasBodyToken = false;

        /// <summary>
        /// Returns a new page that shares the same TokenPO instances and watermark. A change made
        /// to a token object through one page shows in the other, but adding or removing tokens
        /// does not. The copy starts with empty top-section and table-of-contents lists.
        /// </summary>
        public Page Copy()
        {
            Page p = new Page();
            p._isLandscape = _isLandscape;
            p._watermark = _watermark;
            p._hasBodyToken = _hasBodyToken;
            foreach (TokenPO t in _tokens)
            {
                p._tokens.Add(t);
            }
            return p;
        }

        public void AddToken(TokenPO t, string topSectionDesc)
        {
            // Top sections are kept once each, in first-seen order. A null or empty description
            // adds none, but the token itself is added in every case.
            if (!string.IsNullOrEmpty(topSectionDesc))
            {
                if (!_topSections.Contains(topSectionDesc))
                    _topSections.Add(topSectionDesc);
            }
            _tokens.Add(t);
        }

        /// <summary>
        /// Converts a report-model token into its print object through GetPrintObject, then stores
        /// it like any other token.
        /// </summary>
        public void AddToken(Token t, string topSectionDesc, List<Color> colorTable, List<Font> fontTable, string cultureName)
        {
            TokenPO p = GetPrintObject(t, colorTable, fontTable, cultureName);
            AddToken(p, topSectionDesc);
        }

        public void AddTableContentsEntry(string desc)
        {
            _tableOfContents.Add(desc);
        }

        public void RemoveToken(TokenPO t)
        {
            _tokens.Remove(t);
        }

        public int NumTokens { get { return _tokens.Count; } }

        public bool HasBodyToken { get { return _hasBodyToken; } set { _hasBodyToken = value; } }
        public bool IsLandscape { get { return _isLandscape; } set { _isLandscape = value; } }
        public List<TokenPO> Tokens { get { return _tokens; } }
        public List<string> TableOfContents { get { return _tableOfContents; } }
        public List<string> TopSections { get { return _topSections; } }
        public WaterMarkTokenPO Watermark { get { return _watermark; } set { _watermark = value; } }

        /// <summary>
        /// Copies the tokens into a new array of the same length and order. A null entry stays a
        /// null slot, so array indexes match positions in Tokens.
        /// </summary>
        public TokenPO[] GetTokenArray()
        {
            int size = _tokens.Count;
            TokenPO[] poArr = new TokenPO[size];
            for (int i = 0; i < size; i++)
            {
                TokenPO p = _tokens[i];
                if (p != null)
                    poArr[i] = p;
            }
            return poArr;
        }

        public static TokenPO GetPrintObject(Token t, List<Color> colorTable, List<Font> fontTable, string cultureName)
        {
            TextToken tt = t as TextToken;
            // Checked before the type switch: a token whose data path is "@#" becomes a
            // page-number object whatever its TokenType, built from the TextToken cast above.
            if (t.DataPath == "@#")
                return new PageNumberPO(tt, colorTable, fontTable, cultureName);

            switch (t.Type)
            {
                case TokenType.Text:
                case TokenType.Numeric:
                case TokenType.Date:
                case TokenType.Time:
                case TokenType.DateTime:
                case TokenType.Label:
                    return new TextTokenPO(tt, colorTable, fontTable);

                case TokenType.Check:
                    return new CheckTokenPO((CheckToken)t, colorTable, fontTable);

                case TokenType.Graphic:
                    return new GraphicTokenPO((GraphicToken)t, colorTable, fontTable);

                case TokenType.Line:
                    return new LineTokenPO((LineToken)t, colorTable, fontTable);

                case TokenType.Watermark:
                    return new WaterMarkTokenPO((WatermarkToken)t, colorTable, fontTable);

                case TokenType.Sketch:
                    return new SketchTokenPO((SketchToken)t, colorTable, fontTable);

                // Any other TokenType falls back to the plain base print object.
                default:
                    return new TokenPO(t, colorTable, fontTable);
            }
        }
    }
}
