/*
 * Represents one output page as an ordered list of print objects. Alongside the list it keeps the
 * distinct top-section descriptions, table-of-contents entries, a landscape flag, a watermark and
 * a body-token flag. Editor tokens become print objects through GetPrintObject, which picks the
 * print-object class from the data path and then the token type. AddToken then appends the result,
 * recording its section as it goes. Copy is shallow: the new page gets its own token list that
 * holds the same print objects and the same watermark.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Core.Sys;

namespace Core.Rpt.Data
    {
    //************************************************************************
    public class Page
        {
        //********************************************************************
        private List<TokenPO> _tokens = new List<TokenPO>();
        private List<string> _topSections = new List<string>();
        private List<string> _tableOfContents = new List<string>();
        private bool _isLandscape = false;
        private WaterMarkTokenPO _watermark = null;
        private bool _hasBodyToken = false;

        //********************************************************************
        public Page Copy()
            {
            // Top sections and table-of-contents entries are not copied, so the copy starts with
            // both lists empty.
            var p = new Page();
            p._isLandscape = this._isLandscape;
            p._watermark = this._watermark;
            p._hasBodyToken = this._hasBodyToken;
            // Both pages share the print objects themselves, so a change to one of them shows on
            // both pages. Adding or removing entries affects only one page's list.
            foreach(TokenPO t in this._tokens)
                p._tokens.Add(t);

            return p;
            }

        //********************************************************************
        public void AddToken([NotNull] TokenPO t, [CanBeNull] string topSectionDesc)
            {
            // Null or empty descriptions are skipped, and repeats are stored once in first-seen
            // order. The token itself is always appended.
            if(!string.IsNullOrEmpty(topSectionDesc) && !_topSections.Contains(topSectionDesc))
                _topSections.Add(topSectionDesc);
            _tokens.Add(t);
            }

        //********************************************************************
        public void AddToken(Token t, string topSectionDesc, List<Color> colorTable, List<Font> fontTable, string cultureName)
            {
            // Converts the editor token with the page's shared tables, then goes through the same
            // section bookkeeping as the other overload.
            AddToken(GetPrintObject(t, colorTable, fontTable, cultureName), topSectionDesc);
            }

        //********************************************************************
        public void AddTableContentsEntry(string desc)
            {
            _tableOfContents.Add(desc);
            }

        //********************************************************************
        public void RemoveToken(TokenPO t)
            {
            // Removes only the first matching entry and does nothing if the token is absent.
            _tokens.Remove(t);
            }

        //********************************************************************
        public int NumTokens
            {
            get
                {
                return _tokens.Count;
                }
            }

        //********************************************************************
        public bool HasBodyToken
            {
            get
                {
                return _hasBodyToken;
                }
            set
                {
                _hasBodyToken = value;
                }
            }

        //********************************************************************
        public bool IsLandscape
            {
            get
                {
                return _isLandscape;
                }
            set
                {
                _isLandscape = value;
                }
            }

        //********************************************************************
        public List<TokenPO> Tokens
            {
            get
                {
                return _tokens;
                }
            }

        //********************************************************************
        public List<string> TableOfContents
            {
            get
                {
                return _tableOfContents;
                }
            }

        //********************************************************************
        public List<string> TopSections
            {
            get
                {
                return _topSections;
                }
            }

        //********************************************************************
        public WaterMarkTokenPO Watermark
            {
            get
                {
                return _watermark;
                }
            set
                {
                _watermark = value;
                }
            }

        //********************************************************************
        public TokenPO[] GetTokenArray()
            {
            // The array length always equals the token count, and null entries stay null in the
            // array.
            int last = _tokens.Count;
            var vals = new TokenPO[last];
            for(int i = 0; i < last; i++)
                {
                TokenPO t = _tokens[i];
                if(t != null) //defensive
                    vals[i] = t;  //No deep copy yet, so no need to clone
                }
            return vals;
            }

        //********************************************************************
        [NotNull]
        public static TokenPO GetPrintObject(Token t, List<Color> colorTable, List<Font> fontTable, string cultureName)
            {
            // Null when t is not a TextToken; only the text-based branches use it.
            var tt = t as TextToken;

            // The "@#" data path is checked before the type, so such a token becomes a
            // PageNumberPO with culture-specific symbols, whatever its type.
            if(t.DataPath == "@#")
                return new PageNumberPO(tt, colorTable, fontTable, cultureName);

            switch(t.Type)
                {
                case TokenType.Text:
                // Numeric, date, time and label tokens all become a plain TextTokenPO, so only the
                // text-level settings reach the print object.
                case TokenType.Numeric:
                case TokenType.Date:
                case TokenType.Time:
                case TokenType.DateTime:
                case TokenType.Label:
                    return new TextTokenPO(tt, colorTable, fontTable);

                case TokenType.Check:
                    // The direct casts throw InvalidCastException if a token's Type does not match
                    // its class.
                    return new CheckTokenPO((CheckToken)t, colorTable, fontTable);

                case TokenType.Graphic:
                    return new GraphicTokenPO((GraphicToken)t, colorTable, fontTable);

                case TokenType.Line:
                    return new LineTokenPO((LineToken)t, colorTable, fontTable);

                case TokenType.Watermark:
                    return new WaterMarkTokenPO((WatermarkToken)t, colorTable, fontTable);

                case TokenType.Sketch:
                    return new SketchTokenPO((SketchToken)t, colorTable, fontTable);

                default:
                    // Unlisted types get the base print object, which carries only the shared
                    // token values.
                    return new TokenPO(t, colorTable, fontTable);
                }
            }
        }
    }
