// Stand-in for Lucene.Net 3.x Analysis.Nl.DutchAnalyzer, for this project (see Compat.cs).
extern alias L48;
using System.IO;
using LA = L48::Lucene.Net.Analysis;
using LNl = L48::Lucene.Net.Analysis.Nl;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Analysis.Nl
#else
namespace Lucene.Net.Analysis.Nl
#endif
{
    using Lucene.Net.Util;

    /// <summary>Dutch stop words and stemming.</summary>
    public sealed class DutchAnalyzer : Analyzer
    {
        /// <summary>matchVersion is not used: these run as of 4.8 (see Compat.Language).</summary>
        public DutchAnalyzer(Version matchVersion)
        {
        }

        /// <summary>A fresh 4.8 analyzer does each stream, so an unclosed stream blocks no later one.</summary>
        public override TokenStream TokenStream(string fieldName, TextReader reader)
        {
            return new AnalyzerTokenStream(CreateL48().GetTokenStream(fieldName, reader));
        }

        internal override LA.Analyzer CreateL48()
        {
            return new LNl.DutchAnalyzer(Compat.Language);
        }
    }
}
