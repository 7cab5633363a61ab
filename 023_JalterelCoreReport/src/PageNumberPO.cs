/*
 * A text print object for page-number tokens that also carries the symbols placed before and after
 * the number, chosen for a culture.
 */
using System.Collections.Generic;
using System.Drawing;
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report
{
    public class PageNumberPO : TextTokenPO
    {
        string _preSymbol = "";
        string _postSymbol = "";

        public PageNumberPO() { }

        public PageNumberPO(TextToken t, List<Color> colorTable, List<Font> fontTable, string cultureName)
        {
            LoadFromPNToken(t, colorTable, fontTable, cultureName);
        }

        /// <summary>
        /// Loads the shared text settings first, then asks the token for that culture's pre-symbol
        /// and post-symbol. An instance made with the parameterless constructor keeps both as empty
        /// strings.
        /// </summary>
        public void LoadFromPNToken(TextToken t, List<Color> colorTable, List<Font> fontTable, string cultureName)
        {
            LoadFromTextToken(t, colorTable, fontTable);
            _preSymbol = t.GetPreSymbol(cultureName);
            _postSymbol = t.GetPostSymbol(cultureName);
        }

        public string PreSymbol { get { return _preSymbol; } set { _preSymbol = value; } }
        public string PostSymbol { get { return _postSymbol; } set { _postSymbol = value; } }
    }
}
