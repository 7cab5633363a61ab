// Stand-in for Lucene.Net 3.x Analysis.Fr.FrenchAnalyzer, for this project (see Compat.cs).
extern alias L48;
using System.IO;
using LA = L48::Lucene.Net.Analysis;
using LFr = L48::Lucene.Net.Analysis.Fr;

#if MOBILE_LUCENE
namespace Mobile.Lucene.Net.Analysis.Fr
#else
namespace Lucene.Net.Analysis.Fr
#endif
{
    using Lucene.Net.Util;

    /// <summary>French stop words and stemming.</summary>
    public sealed class FrenchAnalyzer : Analyzer
    {
        /// <summary>matchVersion is not used: these run as of 4.8 (see Compat.Language).</summary>
        public FrenchAnalyzer(Version matchVersion)
        {
        }

        /// <summary>A fresh 4.8 analyzer does each stream, so an unclosed stream blocks no later one.</summary>
        public override TokenStream TokenStream(string fieldName, TextReader reader)
        {
            return new AnalyzerTokenStream(CreateL48().GetTokenStream(fieldName, reader));
        }

        internal override LA.Analyzer CreateL48()
        {
            return new LFr.FrenchAnalyzer(Compat.Language);
        }
    }
}
